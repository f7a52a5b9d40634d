/*
 * Drives the calculator window the way a user does and checks the grid files it writes. Each test
 * builds an ASCII grid text with a six-line header. Run saves that text to a fresh temp folder,
 * fills in the input path, task and output name on Form1, clicks Start and reads the output back
 * from that same folder. Window tasks are checked on small grids whose inner cells have known
 * values, line tasks on each rewritten row, and Check on its report text. An optional callback,
 * fired from a timer while Start runs, lets tests close error boxes or press Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AsciiCalculator;
using Xunit;

namespace MapCalc.Tests
{
    public class Form1Tests
    {
        const string Header = "ncols 5\nnrows 5\nxllcorner 0\nyllcorner 0\ncellsize 10\nNODATA_value -9999\n";
        /// <summary>
        /// Rises 10 per column toward the east, so every inner 3 by 3 window has the same gradient:
        /// a rise of 10 over a 10-unit cell gives the expected slope of 100.
        /// </summary>
        const string East = Header + "10 20 30 40 50\n10 20 30 40 50\n10 20 30 40 50\n10 20 30 40 50\n10 20 30 40 50\n";
        const string North = "ncols 4\nnrows 4\nxllcorner 0\nyllcorner 0\ncellsize 10\nNODATA_value -9999\n40 40 40 40\n30 30 30 30\n20 20 20 20\n10 10 10 10\n";
        const string Flat = Header + "5 5 5 5 5\n5 5 5 5 5\n5 5 5 5 5\n5 5 5 5 5\n5 5 5 5 5\n";

        /// <summary>
        /// Does as a user does: input path, Task, Output, Start; returns the lines of the file written.
        /// </summary>
        static string[] Run(string task, string grid, Action<Form1> whileRunning = null)
        {
            // A new folder per call keeps runs from reading each other's out.asc. The output is
            // read from this folder, so the form is expected to write it next to the input.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "in.asc"), grid);
            using (Form1 form = new Form1())
            {
                form.Show();
                form.Controls["AsciiFile1"].Text = Path.Combine(dir, "in.asc");
                ((ComboBox)form.Controls["Calcfor"]).SelectedItem = task;
                form.Controls["OutputFile"].Text = "out.asc";
                // A Windows Forms timer ticks on the UI thread, so the callback only runs while
                // the Start click is processing messages; an interval of 1 makes it fire at each
                // chance.
                using (Timer timer = new Timer { Interval = 1 })
                {
                    timer.Tick += (sender, e) => whileRunning?.Invoke(form);
                    timer.Start();
                    ((Button)form.Controls["button2"]).PerformClick();
                }
                // Start is expected to be enabled again once the run has returned.
                Assert.True(form.Controls["button2"].Enabled);
            }
            return File.ReadAllLines(Path.Combine(dir, "out.asc"));
        }

        /// <summary>
        /// Expected inner values for an east-rising surface: aspect 270 faces west, and D8 code 16
        /// points west, down the slope.
        /// </summary>
        [Theory]
        [InlineData("slope", "100")]
        [InlineData("aspect", "270")]
        [InlineData("flowdirection", "16")]
        [InlineData("hillshade", "218")]
        public void WindowTaskOnEastRisingGrid(string task, string inner)
        {
            string[] lines = Run(task, East);

            // Six header lines plus five rows. A 3 by 3 window does not fit on edge cells, so the
            // first and last rows and columns must be NODATA.
            Assert.Equal(11, lines.Length);
            Assert.Equal("cellsize 10", lines[4]);
            Assert.Equal("-9999 -9999 -9999 -9999 -9999", lines[6]);
            Assert.Equal("-9999 " + inner + " " + inner + " " + inner + " -9999", lines[8]);
            Assert.Equal("-9999 -9999 -9999 -9999 -9999", lines[10]);
        }

        /// <summary>
        /// Slopes face south here, giving aspect 180 and D8 code 4 (south).
        /// </summary>
        [Theory]
        [InlineData("aspect", "180")]
        [InlineData("flowdirection", "4")]
        [InlineData("hillshade", "37")]
        public void WindowTaskOnNorthRisingGrid(string task, string inner)
        {
            Assert.Equal("-9999 " + inner + " " + inner + " -9999", Run(task, North)[7]);
        }

        /// <summary>
        /// A flat window has no direction, so aspect is -1, the flow code falls back to 1, and
        /// hillshade depends on the sun alone.
        /// </summary>
        [Theory]
        [InlineData("aspect", "-1")]
        [InlineData("flowdirection", "1")]
        [InlineData("hillshade", "180")]
        public void WindowTaskOnFlatGrid(string task, string inner)
        {
            Assert.Equal("-9999 " + inner + " " + inner + " " + inner + " -9999", Run(task, Flat)[7]);
        }

        [Fact]
        public void WindowTaskReadsRowsWithSeveralSpaces()
        {
            string grid = Header + "10  20  30  40  50\n10 20  30 40  50\n10  20 30  40 50\n10 20 30 40 50\n10 20 30 40 50\n";

            // an error box, if one comes, is closed so that the run ends
            string[] lines = Run("slope", grid, form =>
            {
                // Any form opened after the main one is taken as an error box and closed so the
                // click can return; rows with doubled spaces must still parse to slope 100.
                Form last = Application.OpenForms[Application.OpenForms.Count - 1];
                if (last != form) last.Close();
            });

            Assert.Equal("-9999 -9999 -9999 -9999 -9999", lines[6]);
            Assert.Equal("-9999 100 100 100 -9999", lines[7]);
        }

        [Fact]
        public void WindowTaskKeepsDotDecimalsUnderCommaCulture()
        {
            // Values run 1.5 to 3.5 across cells of size 8, a rise of 1 per 8 units, which gives
            // 12.5. The output must keep the dot even under a comma culture.
            string grid = "ncols 3\nnrows 3\nxllcorner 0\nyllcorner 0\ncellsize 8\nNODATA_value -9999\n1.5 2.5 3.5\n1.5 2.5 3.5\n1.5 2.5 3.5\n";
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Switches to a culture that uses comma decimals; the finally block restores the saved
            // culture so later tests are unaffected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal("-9999 12.5 -9999", Run("slope", grid)[7]);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AspectOfArcGisExampleWindow()
        {
            string grid = "ncols 3\nnrows 3\nxllcorner 0\nyllcorner 0\ncellsize 5\nNODATA_value -9999\n101 92 85\n101 92 85\n101 91 84\n";

            // Only the centre cell of a 3 by 3 grid gets a value; aspect is expected to four
            // decimals.
            Assert.Equal("-9999 92.6425 -9999", Run("aspect", grid)[7]);
        }

        [Fact]
        public void HillshadeOfSteepSlopeAwayFromTheSunIsZero()
        {
            // The grid falls 100 per cell toward the southeast, a very steep slope; the test
            // expects the centre cell to give 0, not a negative value.
            string grid = "ncols 3\nnrows 3\nxllcorner 0\nyllcorner 0\ncellsize 10\nNODATA_value -9999\n1000 900 800\n900 800 700\n800 700 600\n";

            Assert.Equal("-9999 0 -9999", Run("hillshade", grid)[7]);
        }

        [Fact]
        public void WindowHoldingNodataGivesNodata()
        {
            // The -9999 sits at row 1, column 3. Every window that touches it gives NODATA: inner
            // columns 2 and 3 in rows 1 and 2. Row 3's windows span rows 2 to 4, so they stay at
            // 100.
            string grid = Header + "10 20 30 40 50\n10 20 30 -9999 50\n10 20 30 40 50\n10 20 30 40 50\n10 20 30 40 50\n";

            string[] lines = Run("slope", grid);

            Assert.Equal("-9999 100 -9999 -9999 -9999", lines[7]);
            Assert.Equal("-9999 100 -9999 -9999 -9999", lines[8]);
            Assert.Equal("-9999 100 100 100 -9999", lines[9]);
        }

        /// <summary>
        /// TryToFix swaps the non-number for -9999, collapses the doubled space and leaves one
        /// trailing space; each trim task cuts only the side it names.
        /// </summary>
        [Theory]
        [InlineData("TryToFix", "10 abc  30", "10 -9999 30 ")]
        [InlineData("TrimStart", "  10 20 30  ", "10 20 30  ")]
        [InlineData("TrimEnd", "  10 20 30  ", "  10 20 30")]
        [InlineData("Trim", "  10 20 30  ", "10 20 30")]
        [InlineData("Replace ',' with '.'", "1,5 2,5 3,5", "1.5 2.5 3.5")]
        public void LineTaskRewritesEachRow(string task, string row, string expected)
        {
            string grid = "ncols 3\nnrows 2\nxllcorner 0\nyllcorner 0\ncellsize 10\nNODATA_value -9999\n" + row + "\n" + row + "\n";

            string[] lines = Run(task, grid);

            // Six header lines are passed through unchanged, and each of the two rows is rewritten
            // on its own.
            Assert.Equal(8, lines.Length);
            Assert.Equal("NODATA_value -9999", lines[5]);
            Assert.Equal(expected, lines[6]);
            Assert.Equal(expected, lines[7]);
        }

        [Fact]
        public void CheckPassesGoodFile()
        {
            // A good file yields a one-line report instead of a grid.
            Assert.Equal(new[] { "This ascii file is OK!" }, Run("Check", East));
        }

        [Theory]
        [InlineData("ncols 5\nnrows 5\nxllcorner 0\nyllcorner 0\nNODATA_value -9999\n1 2 3 4 5\n1 2 3 4 5\n1 2 3 4 5\n1 2 3 4 5\n", "Error in header: cellsize not detected!")]
        [InlineData(Header + "1 2 3 4 5\n 1 2 3 4 5\n", "Error:line No. 8 starts with space.")]
        [InlineData(Header + "1 2 3 4 5\n1 2 3 4\n", "Error:number of columns in line 8 not mached with header.")]
        [InlineData(Header + "1 2 3 4 5\n1 2 x 4 5\n", "Error: at position of raw 8 column no. 3 there is a badinput.")]
        [InlineData("ncols 5\nnrows 1\nxllcorner 0\nyllcorner 0\ncellsize 10\nNODATA_value -9999\n1 2 3 4 5\n1 2 3 4 5\n", "Error:number of raws is not mached with header.")]
        public void CheckReportsFault(string grid, string error)
        {
            string[] lines = Run("Check", grid);

            Assert.Contains(error, lines);
            Assert.DoesNotContain("This ascii file is OK!", lines);
        }

        [Fact]
        public void CancelStopsTheRun()
        {
            string row = "\n" + string.Join(" ", new string('1', 300).ToCharArray());
            // A 300 by 300 grid of ones, large enough for Cancel to land mid-run. The header has
            // no trailing newline because each row string starts with one.
            string grid = "ncols 300\nnrows 300\nxllcorner 0\nyllcorner 0\ncellsize 10\nNODATA_value -9999" + string.Concat(System.Linq.Enumerable.Repeat(row, 300)) + "\n";

            string[] lines = Run("slope", grid, form =>
            {
                // Cancel is pressed once the progress bar has moved.
                if (((ProgressBar)form.Controls["progressBar1"]).Value > 0) ((Button)form.Controls["button3"]).PerformClick();
            });

            // A full output would be 306 lines, so any shorter non-empty file shows that the run
            // stopped part way.
            Assert.InRange(lines.Length, 1, 305);
        }

        [Fact]
        public void BrowsePicksTheInputFile()
        {
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".asc");
            File.WriteAllText(input, East);
            using (Form1 form = new Form1())
            using (Timer timer = new Timer { Interval = 200 })
            {
                // Ticks come every 200 ms. The second tick fills the dialog and clicks Open; the
                // twentieth closes the last open form so the test cannot hang.
                int ticks = 0;
                timer.Tick += (sender, e) =>
                {
                    // the open dialog: the path goes into its empty file name box, then Open; closed if it stays open
                    Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (++ticks == 20) dialog.Close();
                    if (ticks != 2) return;
                    foreach (Control control in dialog.Controls)
                    {
                        if (control is ComboBox && control.Text == "") control.Text = input;
                    }
                    foreach (Control control in dialog.Controls)
                    {
                        if (control.Text == "Open") ((Button)control).PerformClick();
                    }
                };
                form.Show();
                timer.Start();

                ((Button)form.Controls["button1"]).PerformClick();

                Assert.Equal(input, form.Controls["AsciiFile1"].Text);
                // Browsing also sets the output name to the input's base name plus _Calc.Asc.
                Assert.Equal(Path.GetFileNameWithoutExtension(input) + "_Calc.Asc", form.Controls["OutputFile"].Text);
            }
        }

        [Fact]
        public void CloseClosesTheWindow()
        {
            // Not in a using block, because button4 is expected to close and dispose the form
            // itself.
            Form1 form = new Form1();
            form.Show();

            ((Button)form.Controls["button4"]).PerformClick();

            Assert.True(form.IsDisposed);
        }
    }
}
