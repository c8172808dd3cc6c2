/*
 * Sets up a falling-block game on a borderless, maximized form. The constructor reads the best
 * score from a text file, picks a random first figure and a preview figure, starts two timers and
 * gathers the designer's numbered picture boxes into lists by name prefix. timer2 treats listBox
 * as a 20-row by 10-column grid of cells, where index row*10+column is a cell and a Tag of "1"
 * marks it as filled. Clearing rows updates both the current score and the saved best score.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApplication9
{
    public partial class Form1 : Form
    {
        private Control[] matches;
        private string path = @"score.txt";
        int nextpicture = 0;
        List<PictureBox> listBorder = new List<PictureBox>();
        List<PictureBox> listBlock = new List<PictureBox>();
        List<PictureBox> listBlockPreSpawn = new List<PictureBox>();
        List<PictureBox> listBox = new List<PictureBox>();
        PictureBox[] BlocksStoped;
        int Figure = 1, spawn = 0;
        bool stop = false;
        int Score = 0, ScoreAdd = 10;
        int line = 0;
        /// <summary>
        /// change holds the preview figure's code, 1 to 7, set from nextpicture below.
        /// </summary>
        int change = 0, pos = 1, count = 0, n = 0;
        public Form1()
        {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.WindowState = FormWindowState.Maximized;
            InitializeComponent();
            // score.txt must exist and its first line must be an integer, because timer2_Tick
            // later parses label2 with Convert.ToInt32.
            using (StreamReader sr = new StreamReader(path))
            {
                label2.Text = sr.ReadLine();
            }
            Random a = new Random();
            Figure = a.Next(1, 8);
            // The second generator is seeded from the first rather than the clock, so the two
            // draws do not come from the same seed.
            Random random = new Random(a.Next());
            // Next(1, 15) yields 1 to 14, and each pair n and n+7 selects the same preview. For
            // example, 10 and 3 both show Figure5.png with change 3. The image numbers differ from
            // change for codes 3 to 5.
            nextpicture = random.Next(1, 15);
            if (nextpicture == 1 || nextpicture == 8)
            {
                Next.Image = Image.FromFile(@"Figure1.png");
                change = 1;
            }
            if (nextpicture == 2 || nextpicture == 9)
            {
                Next.Image = Image.FromFile(@"Figure2.png");
                change = 2;
            }
            if (nextpicture == 3 || nextpicture == 10)
            {
                Next.Image = Image.FromFile(@"Figure5.png");
                change = 3;
            }
            if (nextpicture == 4 || nextpicture == 11)
            {
                Next.Image = Image.FromFile(@"Figure3.png");
                change = 4;
            }
            if (nextpicture == 5 || nextpicture == 12)
            {
                Next.Image = Image.FromFile(@"Figure4.png");
                change = 5;
            }
            if (nextpicture == 6 || nextpicture == 13)
            {
                Next.Image = Image.FromFile(@"Figure6.png");
                change = 6;
            }
            if (nextpicture == 7 || nextpicture == 14)
            {
                Next.Image = Image.FromFile(@"Figure7.png");
                change = 7;
            }
            label1.Text = "0";
            label1.Font = new Font("Arial", 24);
            label2.Font = new Font("Arial", 24);
            timer1.Interval = 1000;
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Start();
            // A 1 ms interval makes the row scan run as often as the form's timer can fire.
            timer2.Interval = 1;
            timer2.Tick += new EventHandler(timer2_Tick);
            timer2.Start();
            // Each loop keeps only controls that exist and are PictureBoxes, in numeric order. A
            // missing number leaves no gap, so list positions shift, and the grid indexing in
            // timer2_Tick needs pictureBox0 to pictureBox199 all present.
            for (int i = 0; i < 300; ++i)
            {
                matches = this.Controls.Find("Border" + i.ToString(), true);
                if (matches.Length != 0 && matches[0] is PictureBox)
                {
                    listBorder.Add((PictureBox)matches[0]);
                }
            }
            for (int i = 0; i < 300; ++i)
            {
                matches = this.Controls.Find("pictureBox" + i.ToString(), true);
                if (matches.Length != 0 && matches[0] is PictureBox)
                {
                    listBox.Add((PictureBox)matches[0]);
                }
            }
            for (int i = 0; i < 300; ++i)
            {
                matches = this.Controls.Find("Block" + i.ToString(), true);
                if (matches.Length != 0 && matches[0] is PictureBox)
                {
                    listBlock.Add((PictureBox)matches[0]);
                }
            }
            for (int i = 0; i < 300; ++i)
            {
                matches = this.Controls.Find("BlockPreSpawn" + i.ToString(), true);
                if (matches.Length != 0 && matches[0] is PictureBox)
                {
                    listBlockPreSpawn.Add((PictureBox)matches[0]);
                }
            }

            // A y of -30 starts Block0 just above the visible top edge.
            Block0.Location = new Point(220, -30);
        }

        // Clears each full row: the rows above it move down one row and the top row is emptied.
        // Each cleared row adds ScoreAdd, and a score above the best one is saved to path.
        private void timer2_Tick(object sender, EventArgs e)
        {
            for (line = 0; line < 20; ++line)
            {
                count = 0;
                for (int i = 0; i < 10; ++i)
                {
                    if (listBox[line * 10 + i].Tag == "1")
                    {
                        count++;
                    }
                }
                if (count == 10)
                {
                    for (int i = line * 10 + 9; i >= 10; --i)
                    {
                        listBox[i].Tag = listBox[i - 10].Tag;
                        listBox[i].BackColor = listBox[i - 10].BackColor;
                    }
                    // The top row has nothing above it to copy from, so its ten cells are reset to
                    // empty and white.
                    for (int i = 0; i < 10; ++i)
                    {
                        listBox[i].Tag = null;
                        listBox[i].BackColor = Color.White;
                    }
                    Score += ScoreAdd;
                    label1.Text = Convert.ToString(Score);
                    // The best score is written only when it is beaten, and the file is
                    // overwritten with just the new score.
                    if (Score > Convert.ToInt32(label2.Text))
                    {
                        label2.Text = Convert.ToString(Score);
                        using (StreamWriter sw = new StreamWriter(path))
                        {
                            sw.WriteLine(Score);
                        }
                    }
                }
            }
        }
    }
}
