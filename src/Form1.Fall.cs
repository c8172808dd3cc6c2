/*
 * Advances the falling figure by one step on each timer tick. Its four blocks drop by 50 pixels
 * and are tested against Border3 and against locked cells; on any hit they return to where they
 * were and are painted into the grid. A cell counts as locked once its BackColor has been copied
 * from a block and its Tag set to "1", and later ticks read that Tag to treat the cell as solid. A
 * lock also sets pos and spawn to 1, so the same tick places a new figure at (220,20) from the
 * type held in change, and draws a random successor into the Next preview and into change. Each
 * tick ends by rebuilding Block1 to Block3 around Block0 whenever Figure and pos match one of the
 * layouts, so Block0 carries the position and pos picks the shape's turn.
 */
namespace WindowsFormsApplication9
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Form1 class
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Everything carried between ticks lives in form fields: the four block controls, the
        /// listBlock and listBox lists, pos, spawn, Figure, change, nextpicture and the Next
        /// picture box. The method keeps only locals for the current tick, so the saved edges below
        /// are valid only until it returns.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Координаты блоков
            int Block0PlusX = this.Block0.Left;
            // Right and Bottom are saved along with Left and Top so that a restore can rebuild
            // each block's width and height from its edges. These locals are read only by the
            // restore branches below.
            int Block0MinusX = this.Block0.Right;
            int Block0PlusY = this.Block0.Top;
            int Block0MinusY = this.Block0.Bottom;
            int Block1PlusX = this.Block1.Left;
            int Block1MinusX = this.Block1.Right;
            int Block1PlusY = this.Block1.Top;
            int Block1MinusY = this.Block1.Bottom;
            int Block2PlusX = this.Block2.Left;
            int Block2MinusX = this.Block2.Right;
            int Block2PlusY = this.Block2.Top;
            int Block2MinusY = this.Block2.Bottom;
            int Block3PlusX = this.Block3.Left;
            int Block3MinusX = this.Block3.Right;
            int Block3PlusY = this.Block3.Top;
            int Block3MinusY = this.Block3.Bottom;

            // Движение вниз:
            this.Block0.Top += 50;
            // All four blocks move by the same 50 pixels, the step the layouts below use between
            // blocks. The shape is therefore kept, and the figure drops one layout step per tick
            // before any collision test runs.
            this.Block1.Top += 50;
            this.Block2.Top += 50;
            this.Block3.Top += 50;

            // These flags are assigned on every pass before they are read, so each one holds the
            // current pass's result and never a stale value.
            bool Block0OverlapsBorderX;
            bool Block0OverlapsBorderY;
            bool Block1OverlapsBorderX;
            bool Block1OverlapsBorderY;
            bool Block2OverlapsBorderX;
            bool Block2OverlapsBorderY;
            bool Block3OverlapsBorderX;
            bool Block3OverlapsBorderY;

            // The test below repeats once per element of listBlock, and an empty listBlock skips
            // the border test entirely. After a restore, later passes test the restored positions.
            foreach (PictureBox box in this.listBlock)
            {
                // A block overlaps horizontally when its Left is greater than Border3's left edge
                // minus the block width and no greater than Border3's right edge. The right bound
                // uses <=, so a block whose Left equals Border3.X + Border3.Width still counts.
                // Example: Border3 at X=0 with width 20 and a block 50 wide give a hit range of
                // -49 to 20.
                Block0OverlapsBorderX = (this.Block0.Location.X > this.Border3.Location.X - this.Block0.Width) && (this.Block0.Location.X <= this.Border3.Location.X + this.Border3.Width);
                // The vertical test is strict on both sides, so a block whose bottom only touches
                // Border3's top does not hit. Example: Border3.Y=570 and block height 50; Y=520
                // gives 520 > 520, false, so there is no hit, while after the next drop Y=570 hits
                // if Border3.Height is positive.
                Block0OverlapsBorderY = (this.Block0.Location.Y > this.Border3.Location.Y - this.Block0.Height) && (this.Block0.Location.Y < this.Border3.Location.Y + this.Border3.Height);
                Block1OverlapsBorderX = (this.Block1.Location.X > this.Border3.Location.X - this.Block1.Width) && (this.Block1.Location.X <= this.Border3.Location.X + this.Border3.Width);
                Block1OverlapsBorderY = (this.Block1.Location.Y > this.Border3.Location.Y - this.Block1.Height) && (this.Block1.Location.Y < this.Border3.Location.Y + this.Border3.Height);
                Block2OverlapsBorderX = (this.Block2.Location.X > this.Border3.Location.X - this.Block2.Width) && (this.Block2.Location.X <= this.Border3.Location.X + this.Border3.Width);
                Block2OverlapsBorderY = (this.Block2.Location.Y > this.Border3.Location.Y - this.Block2.Height) && (this.Block2.Location.Y < this.Border3.Location.Y + this.Border3.Height);
                Block3OverlapsBorderX = (this.Block3.Location.X > this.Border3.Location.X - this.Block3.Width) && (this.Block3.Location.X <= this.Border3.Location.X + this.Border3.Width);
                Block3OverlapsBorderY = (this.Block3.Location.Y > this.Border3.Location.Y - this.Block3.Height) && (this.Block3.Location.Y < this.Border3.Location.Y + this.Border3.Height);

                // если произошла коллизия,
                // возвращаем блоки фигуры
                // на их прежнее место:
                if (Block0OverlapsBorderX && Block0OverlapsBorderY)
                {
                    // Every block is put back, not only the one that hit, which keeps the figure's
                    // shape. Left and Top return to their values from before the move.
                    this.Block0.Left = Block0PlusX;
                    this.Block0.Top = Block0PlusY;
                    // The move changed only Top, so Width and Height computed from the saved edges
                    // come back to the same sizes.
                    this.Block0.Width = Block0MinusX - Block0PlusX;
                    this.Block0.Height = Block0MinusY - Block0PlusY;

                    this.Block1.Left = Block1PlusX;
                    this.Block1.Top = Block1PlusY;
                    this.Block1.Width = Block1MinusX - Block1PlusX;
                    this.Block1.Height = Block1MinusY - Block1PlusY;

                    this.Block2.Left = Block2PlusX;
                    this.Block2.Top = Block2PlusY;
                    this.Block2.Width = Block2MinusX - Block2PlusX;
                    this.Block2.Height = Block2MinusY - Block2PlusY;

                    this.Block3.Left = Block3PlusX;
                    this.Block3.Top = Block3PlusY;
                    this.Block3.Width = Block3MinusX - Block3PlusX;
                    this.Block3.Height = Block3MinusY - Block3PlusY;

                    // This locks the figure into the grid: a cell whose Location equals a restored
                    // block's Location takes that block's color and Tag "1". A block whose
                    // position matches no cell exactly paints nothing.
                    foreach (PictureBox cell in this.listBox)
                    {
                        if (this.Block0.Location == cell.Location)
                        {
                            cell.BackColor = this.Block0.BackColor;
                            // Tag "1" is the marker the listBox test below checks, so this is what
                            // makes the cell stop falling blocks for the rest of this tick and for
                            // later ticks.
                            cell.Tag = "1";
                        }

                        if (this.Block1.Location == cell.Location)
                        {
                            cell.BackColor = this.Block1.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block2.Location == cell.Location)
                        {
                            cell.BackColor = this.Block2.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block3.Location == cell.Location)
                        {
                            cell.BackColor = this.Block3.BackColor;
                            cell.Tag = "1";
                        }
                    }

                    // The next figure starts in its first layout.
                    this.pos = 1;
                    // This makes the spawn block further down place a new figure in this same
                    // tick.
                    this.spawn = 1;
                }
                else if (Block1OverlapsBorderX && Block1OverlapsBorderY)
                {
                    // This branch does the same restore and lock as the Block0 branch. The chain
                    // stops at the first block found overlapping, and since every branch does the
                    // same work, the result is the same whichever block hit.
                    this.Block0.Left = Block0PlusX;
                    this.Block0.Top = Block0PlusY;
                    this.Block0.Width = Block0MinusX - Block0PlusX;
                    this.Block0.Height = Block0MinusY - Block0PlusY;

                    this.Block1.Left = Block1PlusX;
                    this.Block1.Top = Block1PlusY;
                    this.Block1.Width = Block1MinusX - Block1PlusX;
                    this.Block1.Height = Block1MinusY - Block1PlusY;

                    this.Block2.Left = Block2PlusX;
                    this.Block2.Top = Block2PlusY;
                    this.Block2.Width = Block2MinusX - Block2PlusX;
                    this.Block2.Height = Block2MinusY - Block2PlusY;

                    this.Block3.Left = Block3PlusX;
                    this.Block3.Top = Block3PlusY;
                    this.Block3.Width = Block3MinusX - Block3PlusX;
                    this.Block3.Height = Block3MinusY - Block3PlusY;

                    foreach (PictureBox cell in this.listBox)
                    {
                        if (this.Block0.Location == cell.Location)
                        {
                            cell.BackColor = this.Block0.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block1.Location == cell.Location)
                        {
                            cell.BackColor = this.Block1.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block2.Location == cell.Location)
                        {
                            cell.BackColor = this.Block2.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block3.Location == cell.Location)
                        {
                            cell.BackColor = this.Block3.BackColor;
                            cell.Tag = "1";
                        }
                    }

                    this.pos = 1;
                    this.spawn = 1;
                }
                else if (Block2OverlapsBorderX && Block2OverlapsBorderY)
                {
                    // This branch is reached only when neither Block0 nor Block1 overlaps Border3,
                    // and it does the same work.
                    this.Block0.Left = Block0PlusX;
                    this.Block0.Top = Block0PlusY;
                    this.Block0.Width = Block0MinusX - Block0PlusX;
                    this.Block0.Height = Block0MinusY - Block0PlusY;

                    this.Block1.Left = Block1PlusX;
                    this.Block1.Top = Block1PlusY;
                    this.Block1.Width = Block1MinusX - Block1PlusX;
                    this.Block1.Height = Block1MinusY - Block1PlusY;

                    this.Block2.Left = Block2PlusX;
                    this.Block2.Top = Block2PlusY;
                    this.Block2.Width = Block2MinusX - Block2PlusX;
                    this.Block2.Height = Block2MinusY - Block2PlusY;

                    this.Block3.Left = Block3PlusX;
                    this.Block3.Top = Block3PlusY;
                    this.Block3.Width = Block3MinusX - Block3PlusX;
                    this.Block3.Height = Block3MinusY - Block3PlusY;

                    foreach (PictureBox cell in this.listBox)
                    {
                        if (this.Block0.Location == cell.Location)
                        {
                            cell.BackColor = this.Block0.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block1.Location == cell.Location)
                        {
                            cell.BackColor = this.Block1.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block2.Location == cell.Location)
                        {
                            cell.BackColor = this.Block2.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block3.Location == cell.Location)
                        {
                            cell.BackColor = this.Block3.BackColor;
                            cell.Tag = "1";
                        }
                    }

                    this.pos = 1;
                    this.spawn = 1;
                }
                else if (Block3OverlapsBorderX && Block3OverlapsBorderY)
                {
                    // This branch is reached only when none of the first three blocks overlaps
                    // Border3, and it does the same work.
                    this.Block0.Left = Block0PlusX;
                    this.Block0.Top = Block0PlusY;
                    this.Block0.Width = Block0MinusX - Block0PlusX;
                    this.Block0.Height = Block0MinusY - Block0PlusY;

                    this.Block1.Left = Block1PlusX;
                    this.Block1.Top = Block1PlusY;
                    this.Block1.Width = Block1MinusX - Block1PlusX;
                    this.Block1.Height = Block1MinusY - Block1PlusY;

                    this.Block2.Left = Block2PlusX;
                    this.Block2.Top = Block2PlusY;
                    this.Block2.Width = Block2MinusX - Block2PlusX;
                    this.Block2.Height = Block2MinusY - Block2PlusY;

                    this.Block3.Left = Block3PlusX;
                    this.Block3.Top = Block3PlusY;
                    this.Block3.Width = Block3MinusX - Block3PlusX;
                    this.Block3.Height = Block3MinusY - Block3PlusY;

                    foreach (PictureBox cell in this.listBox)
                    {
                        if (this.Block0.Location == cell.Location)
                        {
                            cell.BackColor = this.Block0.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block1.Location == cell.Location)
                        {
                            cell.BackColor = this.Block1.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block2.Location == cell.Location)
                        {
                            cell.BackColor = this.Block2.BackColor;
                            cell.Tag = "1";
                        }

                        if (this.Block3.Location == cell.Location)
                        {
                            cell.BackColor = this.Block3.BackColor;
                            cell.Tag = "1";
                        }
                    }

                    this.pos = 1;
                    this.spawn = 1;
                }
            }

            // The empty catch swallows any exception thrown while testing or locking against
            // cells. The tick then goes on to spawning and layout with whatever positions and tags
            // were set before the throw.
            try
            {
                // Every cell in listBox is tested, but a cell without Tag "1" is passed over even
                // when a block overlaps it, so only locked cells stop the figure. Tag is an
                // object, so == compares references; it matches cells tagged by the "1" literals
                // in this method because identical string literals are interned to one instance.
                // After a border lock in this tick, the newly tagged cells lie under the restored
                // blocks, so a match here repeats the same restore and retagging and changes
                // nothing.
                foreach (PictureBox box in this.listBox)
                {
                    // These flags are declared inside the loop, so each cell gets fresh ones.
                    bool Block0OverlapsBoxX;
                    bool Block0OverlapsBoxY;
                    bool Block1OverlapsBoxX;
                    bool Block1OverlapsBoxY;
                    bool Block2OverlapsBoxX;
                    bool Block2OverlapsBoxY;
                    bool Block3OverlapsBoxX;
                    bool Block3OverlapsBoxY;
                    // Unlike the border test, both horizontal bounds here are strict, so a block
                    // exactly beside a cell does not overlap it. Example: a cell at X=270 with
                    // width 50 and a block 50 wide need 220 < X < 320; a block at X=220 sits flush
                    // on the left and misses, while one at X=270 overlaps.
                    Block0OverlapsBoxX = (this.Block0.Location.X > box.Location.X - this.Block0.Width) && (this.Block0.Location.X < box.Location.X + box.Width);
                    // The vertical rule is strict in the same way. Example: a locked cell at Y=570
                    // with height 50 and a block moving from 520 to 570 give 520 < 570 < 620, so
                    // the block is put back to 520 and rests directly on top of the cell.
                    Block0OverlapsBoxY = (this.Block0.Location.Y > box.Location.Y - this.Block0.Height) && (this.Block0.Location.Y < box.Location.Y + box.Height);
                    Block1OverlapsBoxX = (this.Block1.Location.X > box.Location.X - this.Block1.Width) && (this.Block1.Location.X < box.Location.X + box.Width);
                    Block1OverlapsBoxY = (this.Block1.Location.Y > box.Location.Y - this.Block1.Height) && (this.Block1.Location.Y < box.Location.Y + box.Height);
                    Block2OverlapsBoxX = (this.Block2.Location.X > box.Location.X - this.Block2.Width) && (this.Block2.Location.X < box.Location.X + box.Width);
                    Block2OverlapsBoxY = (this.Block2.Location.Y > box.Location.Y - this.Block2.Height) && (this.Block2.Location.Y < box.Location.Y + box.Height);
                    Block3OverlapsBoxX = (this.Block3.Location.X > box.Location.X - this.Block3.Width) && (this.Block3.Location.X < box.Location.X + box.Width);
                    Block3OverlapsBoxY = (this.Block3.Location.Y > box.Location.Y - this.Block3.Height) && (this.Block3.Location.Y < box.Location.Y + box.Height);

                    // если произошла коллизия,
                    // возвращаем блоки фигуры
                    // на их прежнее место:
                    if (Block0OverlapsBoxX && Block0OverlapsBoxY && (box.Tag == "1"))
                    {
                        // This restores the pre-move edges of all four blocks, as the border
                        // branches do. The loop then keeps going over the remaining cells, which
                        // are now tested against the restored positions.
                        this.Block0.Left = Block0PlusX;
                        this.Block0.Top = Block0PlusY;
                        this.Block0.Width = Block0MinusX - Block0PlusX;
                        this.Block0.Height = Block0MinusY - Block0PlusY;

                        this.Block1.Left = Block1PlusX;
                        this.Block1.Top = Block1PlusY;
                        this.Block1.Width = Block1MinusX - Block1PlusX;
                        this.Block1.Height = Block1MinusY - Block1PlusY;

                        this.Block2.Left = Block2PlusX;
                        this.Block2.Top = Block2PlusY;
                        this.Block2.Width = Block2MinusX - Block2PlusX;
                        this.Block2.Height = Block2MinusY - Block2PlusY;

                        this.Block3.Left = Block3PlusX;
                        this.Block3.Top = Block3PlusY;
                        this.Block3.Width = Block3MinusX - Block3PlusX;
                        this.Block3.Height = Block3MinusY - Block3PlusY;

                        // This inner walk over listBox runs while the outer loop is still
                        // enumerating the same list. Nothing is added to or removed from the list
                        // here; only the cells' BackColor and Tag are set.
                        foreach (PictureBox cell in this.listBox)
                        {
                            if (this.Block0.Location == cell.Location)
                            {
                                cell.BackColor = this.Block0.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block1.Location == cell.Location)
                            {
                                cell.BackColor = this.Block1.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block2.Location == cell.Location)
                            {
                                cell.BackColor = this.Block2.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block3.Location == cell.Location)
                            {
                                cell.BackColor = this.Block3.BackColor;
                                cell.Tag = "1";
                            }
                        }

                        // This sets up the same respawn as a border hit. Further hits later in the
                        // loop only set the same values again.
                        this.pos = 1;
                        this.spawn = 1;
                    }
                    else if (Block1OverlapsBoxX && Block1OverlapsBoxY && (box.Tag == "1"))
                    {
                        // This is the Block1 case, reached when Block0 did not hit this cell, and
                        // it does the same work.
                        this.Block0.Left = Block0PlusX;
                        this.Block0.Top = Block0PlusY;
                        this.Block0.Width = Block0MinusX - Block0PlusX;
                        this.Block0.Height = Block0MinusY - Block0PlusY;

                        this.Block1.Left = Block1PlusX;
                        this.Block1.Top = Block1PlusY;
                        this.Block1.Width = Block1MinusX - Block1PlusX;
                        this.Block1.Height = Block1MinusY - Block1PlusY;

                        this.Block2.Left = Block2PlusX;
                        this.Block2.Top = Block2PlusY;
                        this.Block2.Width = Block2MinusX - Block2PlusX;
                        this.Block2.Height = Block2MinusY - Block2PlusY;

                        this.Block3.Left = Block3PlusX;
                        this.Block3.Top = Block3PlusY;
                        this.Block3.Width = Block3MinusX - Block3PlusX;
                        this.Block3.Height = Block3MinusY - Block3PlusY;

                        foreach (PictureBox cell in this.listBox)
                        {
                            if (this.Block0.Location == cell.Location)
                            {
                                cell.BackColor = this.Block0.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block1.Location == cell.Location)
                            {
                                cell.BackColor = this.Block1.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block2.Location == cell.Location)
                            {
                                cell.BackColor = this.Block2.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block3.Location == cell.Location)
                            {
                                cell.BackColor = this.Block3.BackColor;
                                cell.Tag = "1";
                            }
                        }

                        this.pos = 1;
                        this.spawn = 1;
                    }
                    else if (Block2OverlapsBoxX && Block2OverlapsBoxY && (box.Tag == "1"))
                    {
                        // This is the Block2 case, with the same work as above.
                        this.Block0.Left = Block0PlusX;
                        this.Block0.Top = Block0PlusY;
                        this.Block0.Width = Block0MinusX - Block0PlusX;
                        this.Block0.Height = Block0MinusY - Block0PlusY;

                        this.Block1.Left = Block1PlusX;
                        this.Block1.Top = Block1PlusY;
                        this.Block1.Width = Block1MinusX - Block1PlusX;
                        this.Block1.Height = Block1MinusY - Block1PlusY;

                        this.Block2.Left = Block2PlusX;
                        this.Block2.Top = Block2PlusY;
                        this.Block2.Width = Block2MinusX - Block2PlusX;
                        this.Block2.Height = Block2MinusY - Block2PlusY;

                        this.Block3.Left = Block3PlusX;
                        this.Block3.Top = Block3PlusY;
                        this.Block3.Width = Block3MinusX - Block3PlusX;
                        this.Block3.Height = Block3MinusY - Block3PlusY;

                        foreach (PictureBox cell in this.listBox)
                        {
                            if (this.Block0.Location == cell.Location)
                            {
                                cell.BackColor = this.Block0.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block1.Location == cell.Location)
                            {
                                cell.BackColor = this.Block1.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block2.Location == cell.Location)
                            {
                                cell.BackColor = this.Block2.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block3.Location == cell.Location)
                            {
                                cell.BackColor = this.Block3.BackColor;
                                cell.Tag = "1";
                            }
                        }

                        this.pos = 1;
                        this.spawn = 1;
                    }
                    else if (Block3OverlapsBoxX && Block3OverlapsBoxY && (box.Tag == "1"))
                    {
                        // This is the Block3 case, with the same work as above.
                        this.Block0.Left = Block0PlusX;
                        this.Block0.Top = Block0PlusY;
                        this.Block0.Width = Block0MinusX - Block0PlusX;
                        this.Block0.Height = Block0MinusY - Block0PlusY;

                        this.Block1.Left = Block1PlusX;
                        this.Block1.Top = Block1PlusY;
                        this.Block1.Width = Block1MinusX - Block1PlusX;
                        this.Block1.Height = Block1MinusY - Block1PlusY;

                        this.Block2.Left = Block2PlusX;
                        this.Block2.Top = Block2PlusY;
                        this.Block2.Width = Block2MinusX - Block2PlusX;
                        this.Block2.Height = Block2MinusY - Block2PlusY;

                        this.Block3.Left = Block3PlusX;
                        this.Block3.Top = Block3PlusY;
                        this.Block3.Width = Block3MinusX - Block3PlusX;
                        this.Block3.Height = Block3MinusY - Block3PlusY;

                        foreach (PictureBox cell in this.listBox)
                        {
                            if (this.Block0.Location == cell.Location)
                            {
                                cell.BackColor = this.Block0.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block1.Location == cell.Location)
                            {
                                cell.BackColor = this.Block1.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block2.Location == cell.Location)
                            {
                                cell.BackColor = this.Block2.BackColor;
                                cell.Tag = "1";
                            }

                            if (this.Block3.Location == cell.Location)
                            {
                                cell.BackColor = this.Block3.BackColor;
                                cell.Tag = "1";
                            }
                        }

                        this.pos = 1;
                        this.spawn = 1;
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Генерация новой фигуры
            if (this.spawn == 1)
            {
                // This runs only on a tick where a lock set spawn to 1, or where spawn already
                // held 1 on entry.
                Random rnd = new Random();
                // Next(1, 15) returns 1 to 14 inclusive. Each of the seven figure types below owns
                // two of those values, so each type is equally likely.
                this.nextpicture = rnd.Next(1, 15);
                // Figure takes the type chosen as the preview on the previous spawn, so the figure
                // shown in Next is the one that now falls. change itself is overwritten only
                // further down, after the layout below has used it.
                this.Figure = this.change;
                // Block0 is the anchor every layout is built around, so it is the only block given
                // a fixed start point; the others are placed relative to it.
                this.Block0.Location = new Point(220, 20);

                // spawn is cleared here so that the next tick lets the new figure fall instead of
                // spawning again.
                this.spawn = 0;

                // Основной вариант добавления следующей фигуры:
                if (this.change == 1)
                {
                    // A pos one past the last layout wraps back to 1. Figure type 1 has a single
                    // layout, so 2 wraps.
                    if (this.pos == 2)
                    {
                        this.pos = 1;
                    }

                    if (this.pos == 1)
                    {
                        // This is a two-by-two square, with blocks to the right of, below and
                        // below-right of Block0. From the start point (220,20) this gives
                        // (270,20), (220,70) and (270,70).
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }
                }

                if (this.change == 2)
                {
                    // This type has two layouts, so a pos of 3 wraps to 1.
                    if (this.pos == 3)
                    {
                        this.pos = 1;
                    }

                    if (this.pos == 1)
                    {
                        // This is a vertical line of four: one block below Block0 and two above
                        // it. From (220,20) the blocks land at (220,70), (220,-80) and (220,-30),
                        // so part of the line starts above Y=0.
                        this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 100);
                        this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 2)
                    {
                        // This is a horizontal line of four, running from X-50 to X+100 around
                        // Block0.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X + 100, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);

                        this.spawn = 0;
                    }
                }

                if (this.change == 3)
                {
                    // This type has four layouts, so a pos of 5 wraps to 1.
                    if (this.pos == 5)
                    {
                        this.pos = 1;
                    }

                    if (this.pos == 1)
                    {
                        // This is a row of three through Block0, with one block above its middle.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 2)
                    {
                        // This is a column of three through Block0, with one block to its right:
                        // pos 1 turned a quarter clockwise on screen.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 3)
                    {
                        // This is a row of three with one block below its middle.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 4)
                    {
                        // This is a column of three with one block to its left.
                        this.Block1.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                        this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }
                }

                if (this.change == 4)
                {
                    // This type has two layouts, so a pos of 3 wraps to 1.
                    if (this.pos == 3)
                    {
                        this.pos = 1;
                    }

                    if (this.pos == 1)
                    {
                        // These are two offset pairs: Block0 with the block below it, and the pair
                        // to its left raised by one step, at (X-50,Y-50) and (X-50,Y).
                        this.Block1.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 2)
                    {
                        // This is the flat form: Block0 and its right neighbour on top, and the
                        // pair below shifted one step to the left.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }
                }

                if (this.change == 5)
                {
                    // This type has two layouts, so a pos of 3 wraps to 1.
                    if (this.pos == 3)
                    {
                        this.pos = 1;
                    }

                    if (this.pos == 1)
                    {
                        // This mirrors the first layout of type 4: Block0 with the block below it,
                        // and the pair to its right raised by one step.
                        this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block2.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 2)
                    {
                        // This is the flat form: Block0 and its left neighbour on top, and the
                        // pair below shifted one step to the right.
                        this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }
                }

                if (this.change == 6)
                {
                    // This type has four layouts, so a pos of 5 wraps to 1.
                    if (this.pos == 5)
                    {
                        this.pos = 1;
                    }

                    if (this.pos == 1)
                    {
                        // This is a row of three with an extra block above its right end. Each
                        // following pos is this shape turned a further quarter clockwise.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 2)
                    {
                        // This is a column of three with an extra block to the right of its
                        // bottom.
                        this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 3)
                    {
                        // This is a row of three with an extra block below its left end.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 4)
                    {
                        // This is a column of three with an extra block to the left of its top.
                        this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }
                }

                if (this.change == 7)
                {
                    // This type has four layouts, so a pos of 5 wraps to 1; it mirrors type 6.
                    if (this.pos == 5)
                    {
                        this.pos = 1;
                    }

                    if (this.pos == 1)
                    {
                        // This is a column of three with an extra block to the right of its top.
                        // Each following pos is this shape turned a further quarter clockwise.
                        this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 2)
                    {
                        // This is a row of three with an extra block below its right end.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 3)
                    {
                        // This is a column of three with an extra block to the left of its bottom.
                        this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                        this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                        this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y + 50);

                        this.spawn = 0;
                    }

                    if (this.pos == 4)
                    {
                        // This is a row of three with an extra block above its left end.
                        this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                        this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                        this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y - 50);

                        this.spawn = 0;
                    }
                }

                // Генерация следующей фигуры:
                // The shown preview is released first, so its image and file are not held.
                this.Next.Image.Dispose();
                // Values n and n+7 pick the same type. The image file numbers do not match change
                // in every branch: Figure5.png goes with change 3, Figure3.png with 4, and
                // Figure4.png with 5.
                if ((this.nextpicture == 1) || (this.nextpicture == 8))
                {
                    // Image.FromFile with a relative path resolves against the process's current
                    // directory. These loads sit outside the try block above, so a missing file
                    // raises out of this handler.
                    this.Next.Image = Image.FromFile(@"Figure1.png");
                    // change now holds the successor; the next spawn copies it into Figure.
                    this.change = 1;
                }
                else if ((this.nextpicture == 2) || (this.nextpicture == 9))
                {
                    this.Next.Image = Image.FromFile(@"Figure2.png");
                    this.change = 2;
                }
                else if ((this.nextpicture == 3) || (this.nextpicture == 10))
                {
                    this.Next.Image = Image.FromFile(@"Figure5.png");
                    this.change = 3;
                }
                else if ((this.nextpicture == 4) || (this.nextpicture == 11))
                {
                    this.Next.Image = Image.FromFile(@"Figure3.png");
                    this.change = 4;
                }
                else if ((this.nextpicture == 5) || (this.nextpicture == 12))
                {
                    this.Next.Image = Image.FromFile(@"Figure4.png");
                    this.change = 5;
                }
                else if ((this.nextpicture == 6) || (this.nextpicture == 13))
                {
                    this.Next.Image = Image.FromFile(@"Figure6.png");
                    this.change = 6;
                }
                else if ((this.nextpicture == 7) || (this.nextpicture == 14))
                {
                    this.Next.Image = Image.FromFile(@"Figure7.png");
                    this.change = 7;
                }
            }

            // Вращение фигур:
            if (this.Figure == 1)
            {
                // This section runs on every tick, spawn or not. Right after a spawn it rebuilds
                // the same layout the spawn block just made, because Figure equals the change
                // value used there.
                if (this.pos == 2)
                {
                    this.pos = 1;
                }

                if (this.pos == 1)
                {
                    // If pos now names a different layout from the one the blocks were in, the
                    // blocks take that layout here. This tick's border and cell tests ran before
                    // this point, on the earlier layout.
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }
            }

            if (this.Figure == 2)
            {
                // The layouts for type 2 match its spawn layouts above, and a pos of 3 wraps to 1.
                if (this.pos == 3)
                {
                    this.pos = 1;
                }

                if (this.pos == 1)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 100);
                    this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }

                if (this.pos == 2)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X + 100, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);

                    this.spawn = 0;
                }
            }

            if (this.Figure == 3)
            {
                // The layouts for type 3 match its spawn layouts above, and a pos of 5 wraps to 1.
                if (this.pos == 5)
                {
                    this.pos = 1;
                }

                if (this.pos == 1)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }

                if (this.pos == 2)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }

                if (this.pos == 3)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }

                if (this.pos == 4)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                    this.Block3.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }
            }

            if (this.Figure == 4)
            {
                // The layouts for type 4 match its spawn layouts above, and a pos of 3 wraps to 1.
                if (this.pos == 3)
                {
                    this.pos = 1;
                }

                if (this.pos == 1)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }

                if (this.pos == 2)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }
            }

            if (this.Figure == 5)
            {
                // The layouts for type 5 match its spawn layouts above, and a pos of 3 wraps to 1.
                if (this.pos == 3)
                {
                    this.pos = 1;
                }

                if (this.pos == 1)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block2.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }

                if (this.pos == 2)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }
            }

            if (this.Figure == 6)
            {
                // The layouts for type 6 match its spawn layouts above, and a pos of 5 wraps to 1.
                if (this.pos == 5)
                {
                    this.pos = 1;
                }

                if (this.pos == 1)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }

                if (this.pos == 2)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }

                if (this.pos == 3)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }

                if (this.pos == 4)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }
            }

            if (this.Figure == 7)
            {
                // The layouts for type 7 match its spawn layouts above, and a pos of 5 wraps to 1.
                if (this.pos == 5)
                {
                    this.pos = 1;
                }

                if (this.pos == 1)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }

                if (this.pos == 2)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }

                if (this.pos == 3)
                {
                    this.Block1.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y - 50);
                    this.Block2.Location = new Point(this.Block0.Location.X, this.Block0.Location.Y + 50);
                    this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y + 50);

                    this.spawn = 0;
                }

                if (this.pos == 4)
                {
                    // This last layout is the row with a block above its left end. The next step
                    // in pos wraps to the column layout.
                    this.Block1.Location = new Point(this.Block0.Location.X + 50, this.Block0.Location.Y);
                    this.Block2.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y);
                    this.Block3.Location = new Point(this.Block0.Location.X - 50, this.Block0.Location.Y - 50);

                    this.spawn = 0;
                }
            }
        }
    }
}
