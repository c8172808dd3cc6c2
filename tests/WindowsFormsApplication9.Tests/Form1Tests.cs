/*
 * Tests Form1 by building it against a fresh score.txt, reading its private fields by reflection
 * and calling its timer handlers and key events directly instead of waiting on real timers. Every
 * test starts with NewForm, which resets the shared working directory and score file, then drives
 * the form and asserts on block positions, grid cells, labels and the saved file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication9.Tests
{
    // Builds the real Form1 in the test's output folder, where the build puts score.txt and the
    // Figure images, and calls its handlers as its timers and key events would.
    public class Form1Tests
    {
        /// <summary>
        /// Form1's handlers and fields, and Control.OnKeyDown, are non-public instance members, so
        /// every reflection lookup here uses these flags.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static Form1 NewForm(string bestScore)
        {
            // Form1 reads score.txt by a relative path, so the working directory is set to the
            // test assembly's folder, taken from its CodeBase URI.
            Environment.CurrentDirectory = Path.GetDirectoryName(new Uri(typeof(Form1Tests).Assembly.CodeBase).LocalPath);
            // The best score is written before construction because the form reads it at startup
            // into label2.
            File.WriteAllText("score.txt", bestScore + Environment.NewLine);
            return new Form1();
        }

        static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, Private).GetValue(form);
        }

        static void Call(Form1 form, string handler, EventArgs e)
        {
            // Handlers take (sender, EventArgs), and the sender is passed as null.
            typeof(Form1).GetMethod(handler, Private).Invoke(form, new object[] { null, e });
        }

        // Raises the form's KeyDown event, as a key press does.
        static void Press(Form1 form, Keys key)
        {
            // OnKeyDown is protected on Control, so it needs the non-public flags, and invoking it
            // runs the form's KeyDown handlers.
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(form, new object[] { new KeyEventArgs(key) });
        }

        static PictureBox[] Piece(Form1 form)
        {
            return new[] { Field<PictureBox>(form, "Block0"), Field<PictureBox>(form, "Block1"), Field<PictureBox>(form, "Block2"), Field<PictureBox>(form, "Block3") };
        }

        static Point[] Locations(PictureBox[] piece)
        {
            return Array.ConvertAll(piece, block => block.Location);
        }

        [Fact]
        public void StartShowsScoresPieceAndPreview()
        {
            using (Form1 form = NewForm("70"))
            {
                Assert.Equal("70", Field<Label>(form, "label2").Text);
                Assert.Equal("0", Field<Label>(form, "label1").Text);
                // A new piece appears with Block0 at x 220, one 50-pixel row above the first board
                // row at y 20.
                Assert.Equal(new Point(220, -30), Field<PictureBox>(form, "Block0").Location);
                Assert.NotNull(Field<PictureBox>(form, "Next").Image);
            }

            // The first preview can be drawn from the value 14, the second one for shape 7.
            int drawn = 0;
            // Up to 200 forms are built until one has nextpicture equal to 14, and the test fails
            // only if none does.
            for (int i = 0; i < 200 && drawn != 14; ++i)
            {
                using (Form1 form = NewForm("0"))
                {
                    drawn = Field<int>(form, "nextpicture");
                }
            }
            Assert.Equal(14, drawn);
        }

        [Fact]
        public void StartThrowsWithoutScoreFile()
        {
            // A first form sets the working directory, so the file that is deleted is the one
            // Form1 would read.
            NewForm("0").Dispose();
            File.Delete("score.txt");
            Assert.Throws<FileNotFoundException>(() => new Form1());
        }

        [Fact]
        public void PieceFallsLandsOnFloorAndNextSpawns()
        {
            using (Form1 form = NewForm("0"))
            {
                PictureBox[] piece = Piece(form);
                Point[] before;
                // Ticks until Block0 does not move exactly 50 down, which happens when the piece
                // lands and a new one spawns; the 2000 bound stops a runaway loop.
                do
                {
                    before = Locations(piece);
                    Call(form, "timer1_Tick", EventArgs.Empty);
                }
                while (piece[0].Top == before[0].Y + 50 && piece[0].Top < 2000);

                Assert.Equal(new Point(220, 20), piece[0].Location);
                // before holds the landed piece's last position, so its lowest square sits on the
                // bottom row at y 970.
                Assert.Equal(970, Math.Max(Math.Max(before[0].Y, before[1].Y), Math.Max(before[2].Y, before[3].Y)));
                foreach (Point square in before)
                {
                    // Converts pixels to a grid index with 50-pixel cells from origin 20 and 10
                    // per row, e.g. (220, 970) gives 19*10 + 4 = 194.
                    PictureBox cell = Field<List<PictureBox>>(form, "listBox")[(square.Y - 20) / 50 * 10 + (square.X - 20) / 50];
                    Assert.Equal("1", cell.Tag);
                    Assert.Equal(piece[0].BackColor, cell.BackColor);
                }
            }
        }

        [Fact]
        public void KeysMoveAndRotateAndWallUndoesMove()
        {
            using (Form1 form = NewForm("0"))
            {
                // Sets Figure to 3 before the first tick, so the offsets asserted below apply.
                typeof(Form1).GetField("Figure", Private).SetValue(form, 3);
                PictureBox[] piece = Piece(form);
                Call(form, "timer1_Tick", EventArgs.Empty);
                Point[] before = Locations(piece);

                Press(form, Keys.D);
                for (int i = 0; i < 4; ++i)
                {
                    Assert.Equal(new Point(before[i].X + 50, before[i].Y), piece[i].Location);
                }

                // Five presses bring the piece to the left wall, with Block2 in column 0 at x 20,
                // so the next press is blocked.
                for (int i = 0; i < 5; ++i)
                {
                    Press(form, Keys.A);
                }
                before = Locations(piece);
                Assert.Equal(20, piece[2].Left);
                Press(form, Keys.A);
                Assert.Equal(before, Locations(piece));

                // Space rotates about Block0: Block1 ends one cell right, Block2 one below and
                // Block3 one above.
                Press(form, Keys.Space);
                Assert.Equal(before[0], piece[0].Location);
                Assert.Equal(new Point(before[0].X + 50, before[0].Y), piece[1].Location);
                Assert.Equal(new Point(before[0].X, before[0].Y + 50), piece[2].Location);
                Assert.Equal(new Point(before[0].X, before[0].Y - 50), piece[3].Location);

                // A rotation into the wall is undone, and the next drop keeps the shape shown.
                Press(form, Keys.A);
                before = Locations(piece);
                Press(form, Keys.Space);
                Assert.Equal(before, Locations(piece));
                Call(form, "timer1_Tick", EventArgs.Empty);
                for (int i = 0; i < 4; ++i)
                {
                    Assert.Equal(new Point(before[i].X, before[i].Y + 50), piece[i].Location);
                }
            }
        }

        /// <summary>
        /// Marks cells the way a landed piece leaves them: Tag "1" and a non-white colour.
        /// </summary>
        static List<PictureBox> Settle(Form1 form, params int[] cells)
        {
            var listBox = Field<List<PictureBox>>(form, "listBox");
            foreach (int cell in cells)
            {
                listBox[cell].Tag = "1";
                listBox[cell].BackColor = Color.Blue;
            }
            return listBox;
        }

        [Fact]
        public void FullRowIsClearedScoredAndSavedAsBest()
        {
            using (Form1 form = NewForm("0"))
            {
                // Cells 190 to 199 fill the bottom row, and 185 sits in column 5 one row up, so it
                // should drop to 195 once the row clears.
                var listBox = Settle(form, 185, 190, 191, 192, 193, 194, 195, 196, 197, 198, 199);
                Call(form, "timer2_Tick", EventArgs.Empty);

                for (int cell = 180; cell < 200; ++cell)
                {
                    Assert.Equal(cell == 195, "1".Equals(listBox[cell].Tag));
                    Assert.Equal(cell == 195 ? Color.Blue : Color.White, listBox[cell].BackColor);
                }
                // One cleared row scores 10, which beats the best of 0, so label2 and score.txt
                // take the new score.
                Assert.Equal("10", Field<Label>(form, "label1").Text);
                Assert.Equal("10", Field<Label>(form, "label2").Text);
                Assert.Equal("10", File.ReadAllText("score.txt").Trim());
            }
        }

        [Fact]
        public void ClearedRowBelowBestScoreKeepsBest()
        {
            // With a best of 50, a score of 10 changes neither label2 nor the file.
            using (Form1 form = NewForm("50"))
            {
                Settle(form, 190, 191, 192, 193, 194, 195, 196, 197, 198, 199);
                Call(form, "timer2_Tick", EventArgs.Empty);

                Assert.Equal("10", Field<Label>(form, "label1").Text);
                Assert.Equal("50", Field<Label>(form, "label2").Text);
                Assert.Equal("50", File.ReadAllText("score.txt").Trim());
            }
        }

        [Fact]
        public void RowWithNineCellsStays()
        {
            using (Form1 form = NewForm("0"))
            {
                // Cell 199 stays empty, so the bottom row is not full and the score stays 0.
                var listBox = Settle(form, 190, 191, 192, 193, 194, 195, 196, 197, 198);
                Call(form, "timer2_Tick", EventArgs.Empty);

                Assert.Equal("1", listBox[198].Tag);
                Assert.Equal("0", Field<Label>(form, "label1").Text);
            }
        }
    }
}
