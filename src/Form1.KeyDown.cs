/*
 * Moves a group of four blocks in response to keys and undoes any move that would make them
 * overlap something. Space rearranges Block1 to Block3 around Block0 using a table of offsets
 * chosen by Figure and pos. D, A and S shift all four blocks by 50 pixels right, left or down.
 * Each key press follows the same path: save the old bounds and pos, apply the key, then run
 * overlap passes against Border2, Border0, Border3 and the boxes in listBox, in that order. A pass
 * that finds an overlap writes the saved state back, so later passes test the restored bounds and
 * a second restore changes nothing. The state it works on lives in Form1 fields: the four blocks,
 * Figure, pos, spawn, stop, listBlock and listBox.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication9
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Handles one key press. It moves or rotates the four blocks first, then tests them
        /// against Border2, Border0, Border3 and the settled boxes. If any block overlaps any of
        /// these, all four blocks go back to the bounds they had before the key, and pos to its value
        /// then. Keys with no case below still run every test, and the restore then writes back the
        /// same values.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            
            // The four edges of each block are taken before any change, and the restore rebuilds
            // Width and Height from them; for example, Left 100 and Right 150 give Width 50. In
            // these names, Down holds Top and Up holds Bottom.
            int aLeft = Block0.Left;
            int aRight = Block0.Right;
            int aDown = Block0.Top;
            int aUp = Block0.Bottom;
            int bLeft = Block1.Left;
            int bRight = Block1.Right;
            int bDown = Block1.Top;
            int bUp = Block1.Bottom;
            int cLeft = Block2.Left;
            int cRight = Block2.Right;
            int cDown = Block2.Top;
            int cUp = Block2.Bottom;
            int dLeft = Block3.Left;
            int dRight = Block3.Right;
            int dDown = Block3.Top;
            int dUp = Block3.Bottom;
            // pos is saved with the bounds so that a rejected rotation also rolls back the
            // orientation counter, and the next Space tries the same orientation again.
            int aPos = pos;
            // stop is cleared on every key press, including keys with no case, before the key is
            // applied; no restore puts it back.
            stop = false;
            switch (e.KeyCode)
            {
                case Keys.Space:
                    // Each figure resets pos to 1 only when it equals its orientation count plus
                    // one. The wrap tests with ==, so pos must be at most that count before this
                    // increment. The orientation is picked from pos after the wrap. A collision
                    // restores the four blocks' bounds and pos, so spawn and stop keep the values
                    // set here.
                    pos++;
                    // Figure 1 has a single layout: Block1 to the right, Block2 below and Block3
                    // below-right of Block0. This is a 2-by-2 group with Block0 at the top-left,
                    // so Space redraws the same layout each time.
                    if (Figure == 1)
                    {
                        // Trace: pos is 1 on entry, becomes 2 after the increment, and is wrapped
                        // straight back to 1.
                        if (pos == 2) pos = 1;
                        if (pos == 1)
                        {
                            // Block0 is never moved by Space. Block1 to Block3 are placed from its
                            // current Location, so every layout follows wherever D, A and S have
                            // taken Block0; Y grows downward, so a negative Y offset is above it.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X + 50, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                    }
                    // Figure 2 alternates between two layouts of four blocks in a line through
                    // Block0.
                    if (Figure == 2)
                    {
                        // Trace: a pos of 2 becomes 3, wraps to 1 and picks the column; a pos of 1
                        // becomes 2 and picks the row.
                        if (pos == 3) pos = 1;
                        if (pos == 1)
                        {
                            // Vertical column from Y-100 to Y+50, top to bottom Block2, Block3,
                            // Block0, Block1.
                            Block1.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y - 100);
                            Block3.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                        if (pos == 2)
                        {
                            // Horizontal row from X-50 to X+100, left to right Block3, Block0,
                            // Block1, Block2.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X + 100, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            spawn = 0;
                        }
                    }
                    
                    // Figure 3 cycles four layouts, each a line of three blocks centred on Block0
                    // with one more block beside the middle.
                    if (Figure == 3)
                    {
                        // With no collision, four Spaces return to the starting layout: for
                        // example, pos 4 becomes 5 and wraps to 1.
                        if (pos == 5) pos = 1;
                        if (pos == 1)
                        {
                            // Row X-50 to X+50 with Block3 above Block0.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                        if (pos == 2)
                        {
                            // Column Y-50 to Y+50 with Block1 to the right of Block0.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                        if (pos == 3)
                        {
                            // Row X-50 to X+50 with Block3 below Block0.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                        if (pos == 4)
                        {
                            // Column Y-50 to Y+50 with Block1 to the left of Block0.
                            Block1.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            Block3.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                    }
                    
                    // Figure 4 alternates between two layouts made of two offset pairs.
                    if (Figure == 4)
                    {
                        if (pos == 3) pos = 1;
                        if (pos == 1)
                        {
                            // Column X-50 holds Block3 at Y-50 over Block1 at Y; column X holds
                            // Block0 at Y over Block2 at Y+50.
                            Block1.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X - 50, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                        if (pos == 2)
                        {
                            // Row Y holds Block0 and Block1 at X and X+50; row Y+50 holds Block3
                            // and Block2 at X-50 and X, so the lower pair sits one step to the
                            // left.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X - 50, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                    }
                    
                    // Figure 5 alternates between two layouts, each the left-right mirror of the
                    // matching Figure 4 layout.
                    if (Figure == 5)
                    {
                        if (pos == 3) pos = 1;
                        if (pos == 1)
                        {
                            // Column X holds Block0 at Y over Block1 at Y+50; column X+50 holds
                            // Block3 at Y-50 over Block2 at Y.
                            Block1.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block2.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X + 50, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                        if (pos == 2)
                        {
                            // Row Y holds Block2 and Block0 at X-50 and X; row Y+50 holds Block1
                            // and Block3 at X and X+50, so the lower pair sits one step to the
                            // right.
                            Block1.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block2.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X + 50, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                    }
                    
                    // Figure 6 cycles four layouts, each a line of three through Block0 with
                    // Block3 beside one end, turning a quarter step per press.
                    if (Figure == 6)
                    {
                        if (pos == 5) pos = 1;
                        if (pos == 1)
                        {
                            // Row X-50 to X+50 with Block3 above the right end.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X + 50, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                        if (pos == 2)
                        {
                            // Column Y-50 to Y+50 with Block3 to the right of the bottom end.
                            Block1.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X + 50, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                        if (pos == 3)
                        {
                            // Row X-50 to X+50 with Block3 below the left end.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X - 50, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                        if (pos == 4)
                        {
                            // Column Y-50 to Y+50 with Block3 to the left of the top end.
                            Block1.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X - 50, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                    }
                    
                    // Figure 7 cycles four layouts that mirror those of Figure 6, again a line of
                    // three through Block0 with Block3 beside one end.
                    if (Figure == 7)
                    {
                        if (pos == 5) pos = 1;
                        if (pos == 1)
                        {
                            // Column Y-50 to Y+50 with Block3 to the right of the top end.
                            Block1.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X + 50, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                        if (pos == 2)
                        {
                            // Row X-50 to X+50 with Block3 below the right end.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X + 50, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                        if (pos == 3)
                        {
                            // Column Y-50 to Y+50 with Block3 to the left of the bottom end.
                            Block1.Location = new Point(Block0.Location.X, Block0.Location.Y - 50);
                            Block2.Location = new Point(Block0.Location.X, Block0.Location.Y + 50);
                            Block3.Location = new Point(Block0.Location.X - 50, Block0.Location.Y + 50);
                            spawn = 0;
                        }
                        if (pos == 4)
                        {
                            // Row X-50 to X+50 with Block3 above the left end.
                            Block1.Location = new Point(Block0.Location.X + 50, Block0.Location.Y);
                            Block2.Location = new Point(Block0.Location.X - 50, Block0.Location.Y);
                            Block3.Location = new Point(Block0.Location.X - 50, Block0.Location.Y - 50);
                            spawn = 0;
                        }
                    }
                    // When Figure is outside 1 to 7, no block moves, and pos stays one higher
                    // unless a pass finds an overlap.
                    break;
                // D, A and S shift all four blocks by the same 50, so the layout and pos are
                // unchanged and only the passes below can undo the step.
                case Keys.D:
                    Block0.Left = Block0.Left + 50;
                    Block1.Left = Block1.Left + 50;
                    Block2.Left = Block2.Left + 50;
                    Block3.Left = Block3.Left + 50;
                    
                    break;
                case Keys.A:
                    Block0.Left = Block0.Left - 50;
                    Block1.Left = Block1.Left - 50;
                    Block2.Left = Block2.Left - 50;
                    Block3.Left = Block3.Left - 50;
                    
                    break;
                // Top grows downward on screen, so S moves the blocks down by 50.
                case Keys.S:
                    Block0.Top = Block0.Top + 50;
                    Block1.Top = Block1.Top + 50;
                    Block2.Top = Block2.Top + 50;
                    Block3.Top = Block3.Top + 50;
                    
                    break;
            }

           
            // In the Border2 pass the X test is strict on both sides, so touching Border2's left
            // or right edge is allowed. The Y test uses >= and <=, so touching its top or bottom
            // edge counts as an overlap. Example: a 50-high block over Border2 at Y 500 that S
            // moves to Y 450 gives 450 >= 450, so the move is undone and the block stays at Y 400.
            foreach (var Blockers in listBlock)
            {
                // The else-if chain stops at the first of Block0 to Block3 that overlaps. Every
                // branch restores the same saved state, so which block matched makes no
                // difference.
                if (Block0.Location.X > Border2.Location.X - Block0.Width && Block0.Location.X < Border2.Location.X + Border2.Width && Block0.Location.Y >= Border2.Location.Y - Block0.Height && Block0.Location.Y <= Border2.Location.Y + Border2.Height)
                {
                    // Left and Top are restored before Width and Height. This handler never
                    // changes a block's size, so the size writes put back the values the blocks
                    // already have.
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    // This undoes the Space increment and any wrap: for Figure 2, a pos of 2 that
                    // became 3 and wrapped to 1 goes back to 2.
                    pos = aPos;

                }
                else if (Block1.Location.X > Border2.Location.X - Block1.Width && Block1.Location.X < Border2.Location.X + Border2.Width && Block1.Location.Y >= Border2.Location.Y - Block1.Height && Block1.Location.Y <= Border2.Location.Y + Border2.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    // Restoring writes only saved values, so running it again in a later branch or
                    // pass leaves the blocks where they are.
                    pos = aPos;

                }
                else if (Block2.Location.X > Border2.Location.X - Block2.Width && Block2.Location.X < Border2.Location.X + Border2.Width && Block2.Location.Y >= Border2.Location.Y - Block2.Height && Block2.Location.Y <= Border2.Location.Y + Border2.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block3.Location.X > Border2.Location.X - Block3.Width && Block3.Location.X < Border2.Location.X + Border2.Width && Block3.Location.Y >= Border2.Location.Y - Block3.Height && Block3.Location.Y <= Border2.Location.Y + Border2.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
            }
           
            // The Border0 pass runs on whatever bounds the Border2 pass left. Its right-side X
            // test uses <=, so a block whose Left equals Border0's right edge counts as
            // overlapping: with Border0 at X 0 and Width 20, a block moved to X 20 is sent back.
            // Both Y tests are inclusive, as for Border2.
            foreach (var Blockers in listBlock) 
            {
                if (Block0.Location.X > Border0.Location.X - Block0.Width && Block0.Location.X <= Border0.Location.X + Border0.Width && Block0.Location.Y >= Border0.Location.Y - Block0.Height && Block0.Location.Y <= Border0.Location.Y + Border0.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block1.Location.X > Border0.Location.X - Block1.Width && Block1.Location.X <= Border0.Location.X + Border0.Width && Block1.Location.Y >= Border0.Location.Y - Block1.Height && Block1.Location.Y <= Border0.Location.Y + Border0.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block2.Location.X > Border0.Location.X - Block2.Width && Block2.Location.X <= Border0.Location.X + Border0.Width && Block2.Location.Y >= Border0.Location.Y - Block2.Height && Block2.Location.Y <= Border0.Location.Y + Border0.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block3.Location.X > Border0.Location.X - Block3.Width && Block3.Location.X <= Border0.Location.X + Border0.Width && Block3.Location.Y >= Border0.Location.Y - Block3.Height && Block3.Location.Y <= Border0.Location.Y + Border0.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }

            }

            // The Border3 pass keeps Border0's X test, strict on the left and inclusive on the
            // right, but makes both Y tests strict. A block may therefore rest exactly on
            // Border3's top edge: a 50-high block at Y 450 over Border3 at Y 500 gives 450 > 450,
            // which is false, so it stays.
            foreach (var Blockers in listBlock)
            {
                if (Block0.Location.X > Border3.Location.X - Block0.Width && Block0.Location.X <= Border3.Location.X + Border3.Width && Block0.Location.Y > Border3.Location.Y - Block0.Height && Block0.Location.Y < Border3.Location.Y + Border3.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block1.Location.X > Border3.Location.X - Block1.Width && Block1.Location.X <= Border3.Location.X + Border3.Width && Block1.Location.Y > Border3.Location.Y - Block1.Height && Block1.Location.Y < Border3.Location.Y + Border3.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block2.Location.X > Border3.Location.X - Block2.Width && Block2.Location.X <= Border3.Location.X + Border3.Width && Block2.Location.Y > Border3.Location.Y - Block2.Height && Block2.Location.Y < Border3.Location.Y + Border3.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block3.Location.X > Border3.Location.X - Block3.Width && Block3.Location.X <= Border3.Location.X + Border3.Width && Block3.Location.Y > Border3.Location.Y - Block3.Height && Block3.Location.Y < Border3.Location.Y + Border3.Height)
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
            }
               

            // The box pass runs inside a try with an empty catch. Any exception raised while
            // walking listBox ends the pass quietly, keeps the restores already written, and the
            // handler returns normally.
            try
            {

                // Each box is tested against all four blocks with strict bounds on every side, so
                // a block may share an edge with a box but may not overlap it. Example: Block0 at
                // X 100 beside a 50-wide box at X 50 gives 100 < 100, which is false, so no
                // restore happens.
                foreach (var box in listBox)
            {
                // box.Tag == "1" is part of every condition, so a box that fails this comparison
                // never causes a restore, wherever it lies.
                if (Block0.Location.X > box.Location.X - Block0.Width && Block0.Location.X < box.Location.X + box.Width && Block0.Location.Y > box.Location.Y - Block0.Height && Block0.Location.Y < box.Location.Y + box.Height && box.Tag == "1")
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    // A match on one box does not end the loop. Later boxes are tested against the
                    // restored bounds, and any further restore writes the same values again.
                    pos = aPos;

                }
                else if (Block1.Location.X > box.Location.X - Block1.Width && Block1.Location.X < box.Location.X + box.Width && Block1.Location.Y > box.Location.Y - Block1.Height && Block1.Location.Y < box.Location.Y + box.Height && box.Tag == "1")
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block2.Location.X > box.Location.X - Block2.Width && Block2.Location.X < box.Location.X + box.Width && Block2.Location.Y > box.Location.Y - Block2.Height && Block2.Location.Y < box.Location.Y + box.Height && box.Tag == "1")
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }
                else if (Block3.Location.X > box.Location.X - Block3.Width && Block3.Location.X < box.Location.X + box.Width && Block3.Location.Y > box.Location.Y - Block3.Height && Block3.Location.Y < box.Location.Y + box.Height && box.Tag == "1")
                {
                    Block0.Left = aLeft;
                    Block0.Top = aDown;
                    Block0.Width = aRight - aLeft;
                    Block0.Height = aUp - aDown;
                    Block1.Left = bLeft;
                    Block1.Top = bDown;
                    Block1.Width = bRight - bLeft;
                    Block1.Height = bUp - bDown;
                    Block2.Left = cLeft;
                    Block2.Top = cDown;
                    Block2.Width = cRight - cLeft;
                    Block2.Height = cUp - cDown;
                    Block3.Left = dLeft;
                    Block3.Top = dDown;
                    Block3.Width = dRight - dLeft;
                    Block3.Height = dUp - dDown;
                    pos = aPos;

                }

            }

        }
        catch
        {


        }

    }
        
    }
}
