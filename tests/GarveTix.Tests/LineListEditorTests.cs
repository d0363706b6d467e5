/*
 * Drives the line-list editor window through its grid, its title and its named menu items to check
 * how it reads and writes application line lists. Each test builds a window from a path, clicks
 * menu items, and passes a lambda alongside each click that answers the dialog the click raises;
 * the captions those calls return are asserted. Files are tab-separated with a "TAL Version: 004"
 * header, or an XML equivalent, and a file of any other version loads nothing. Some tests span
 * several windows to show that recent files and layout carry over from one window to the next.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BririTro;
using Xunit;

namespace GarveTix.Tests
{
    public class LineListEditorTests
    {
        /// <summary>
        /// Two lines in the version-004 layout. The first carries three fields past the port, which
        /// the round-trip test expects to be written back unchanged; the second ends at its port.
        /// </summary>
        const string TwoApps = "TAL Version: 004\n"
            + "1001\t-ZA\tPump1\tpump.exe\tsip0\t3\tY\tY\tN\t5001\tabc\t(null)\txyz\n"
            + "1002\t-ZA\tPump2\tpump.exe\tnocc\t1\tN\tN\tY\t5002\n";

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor runs before every test.
        /// </summary>
        public LineListEditorTests()
        {
            Ui.ResetRegistry();
        }

        /// <summary>
        /// Every grid check goes through the control named gridViewAppList, so renaming that
        /// control in the editor breaks all of these tests.
        /// </summary>
        static DataGridView Grid(Form window)
        {
            return Ui.Find<DataGridView>(window, "gridViewAppList");
        }

        [Fact]
        public void TalFileOpensIntoTheGridAndSavesBackToTheSameLines()
        {
            string fileName = Ui.TempFile("apps.tal", TwoApps);
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(fileName))
            {
                DataGridView grid = Grid(window);
                // Column 0 holds the name and column 7 the port. Columns 4 and 5 show display text
                // such as "True" and "All events" in place of the raw file fields.
                Assert.Equal(new[] { "Pump1", "Pump2" }, Ui.Column(grid, 0));
                Assert.Equal(new[] { "True", "False" }, Ui.Column(grid, 4));
                Assert.Equal(new[] { "All events", "Errors Only" }, Ui.Column(grid, 5));
                Assert.Equal(new[] { "5001", "5002" }, Ui.Column(grid, 7));
                // When a file is loaded, the title joins the app name and the path.
                Assert.Equal(CConstants.APP_NAME + " - " + fileName, window.Text);
                // Deleting the file before saving shows that save rebuilds every line from the
                // grid. The expected lines repeat the input exactly, trailing fields included.
                File.Delete(fileName);

                Ui.Menu(window, "saveToolStripMenuItem").PerformClick();

                Assert.Equal(TwoApps.TrimEnd('\n').Split('\n'), File.ReadAllLines(fileName));
            }
        }

        [Fact]
        public void FileOfAnotherVersionIsRefused()
        {
            // Only the version number differs from TwoApps, so any refusal must come from the
            // header check.
            string fileName = Ui.TempFile("new.tal", TwoApps.Replace("004", "009"));
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(fileName))
            {
                Assert.Empty(Ui.Column(Grid(window), 0));
                // With nothing loaded, the title falls back to the bare app name.
                Assert.Equal(CConstants.APP_NAME, window.Text);
            }
        }

        [Fact]
        public void AfterAFailedOpenSaveDoesNotWriteOverTheEarlierFile()
        {
            string gone = Ui.TempFile("gone.tal", TwoApps);
            string fileName = Ui.TempFile("apps.tal", TwoApps);
            // Opening and closing a window on gone puts its path in the File menu, where the item
            // carries the path in its Tag.
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(gone))
            {
                window.Show();
                window.Close();
            }
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(fileName))
            {
                window.Show();
                // Deleting gone before choosing it from the menu makes that open fail after
                // apps.tal was already loaded.
                File.Delete(gone);
                Ui.Menu(window, "fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => gone.Equals(i.Tag)).PerformClick();
                Assert.Equal(CConstants.APP_NAME, window.Text);

                // Save must raise exactly one dialog, which is cancelled here, rather than writing
                // the grid into apps.tal; that file still holds its original text.
                var captions = Ui.Answering(() => Ui.Menu(window, "saveToolStripMenuItem").PerformClick(), dialog => Ui.Click(dialog, "Cancel"));

                Assert.Single(captions);
                Assert.Equal(TwoApps, File.ReadAllText(fileName));
            }
        }

        /// <summary>
        /// Makes the given row both the only selected row and the current cell, so Replicate Row
        /// copies that row. The count is typed as text, and atEnd picks between appending the
        /// copies and inserting them.
        /// </summary>
        static void Replicate(GarveTix_Line_List_Editor window, int row, string count, bool atEnd)
        {
            DataGridView grid = Grid(window);
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
            Ui.Answering(() => Ui.Menu(window, "replicateRowToolStripMenuItem").PerformClick(), dialog =>
            {
                Ui.Find<TextBox>(dialog, "noOfRowstxt").Text = count;
                Ui.Find<RadioButton>(dialog, atEnd ? "newRowsAtEndRB" : "insertRowsRB").Checked = true;
                return Ui.Click(dialog, "OK");
            });
        }

        [Fact]
        public void ReplicateRowNumbersTheCopiesAndGivesThemFreePorts()
        {
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(Ui.TempFile("apps.tal", TwoApps)))
            {
                window.Show();
                // Worked trace: two copies of row 0 appended at the end are expected as Pump3 and
                // Pump4 on 5003 and 5004, the next ports after 5001 and 5002. One copy inserted
                // after row 0 then takes 5005 and is expected as Pump5005. Every copy keeps row
                // 0's sip0.
                Replicate(window, 0, "2", true);
                Replicate(window, 0, "1", false);

                DataGridView grid = Grid(window);
                Assert.Equal(new[] { "Pump1", "Pump5005", "Pump2", "Pump3", "Pump4" }, Ui.Column(grid, 0));
                Assert.Equal(new[] { "5001", "5005", "5002", "5003", "5004" }, Ui.Column(grid, 7));
                Assert.Equal(new[] { "sip0", "sip0", "nocc", "sip0", "sip0" }, Ui.Column(grid, 2));
            }
        }

        [Fact]
        public void SaveWithAnEmptyNameIsHaltedAndWritesNothing()
        {
            string fileName = Ui.TempFile("apps.tal", TwoApps);
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(fileName))
            {
                window.Show();
                // A blank name in the second row must stop the save with the invalid-cell box
                // before anything is written.
                Grid(window).Rows[1].Cells[0].Value = "";

                var captions = Ui.Answering(() => Ui.Menu(window, "saveToolStripMenuItem").PerformClick(), box => Ui.Click(box, "OK"));

                Assert.Equal(new[] { CConstants.INVALID_CELL_CAPTION }, captions);
                Assert.Equal(TwoApps, File.ReadAllText(fileName));
            }
        }

        [Fact]
        public void ClosingWithUnsavedEditsAsksFirstAndCancelKeepsTheWindow()
        {
            string fileName = Ui.TempFile("apps.tal", TwoApps);
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(fileName))
            {
                window.Show();
                // Changing a file name cell marks the grid as edited, so closing must ask first.
                Grid(window).Rows[0].Cells[1].Value = "other.exe";

                // Cancel on the save prompt keeps the window open. Yes then saves the edit and
                // closes the window.
                var captions = Ui.Answering(window.Close, box => Ui.Click(box, "Cancel"));
                Assert.Equal(new[] { CConstants.FILE_SAVE_CAPTION }, captions);
                Assert.True(window.Visible);

                Ui.Answering(window.Close, box => Ui.Click(box, "Yes"));
                Assert.False(window.Visible);
                Assert.Contains("\tother.exe\t", File.ReadAllText(fileName));
            }
        }

        [Fact]
        public void RecentFilesWindowSizeAndColumnWidthAreKeptForTheNextWindow()
        {
            string first = Ui.TempFile("first.tal", TwoApps);
            string second = Ui.TempFile("second.tal", TwoApps);
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(first))
            {
                window.Show();
                window.Close();
            }
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(second))
            {
                window.Show();
                // Reopening first from the second window's recent menu makes first the most recent
                // entry, which is why it comes before second below.
                Ui.Menu(window, "fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => first.Equals(i.Tag)).PerformClick();
                Assert.Equal(CConstants.APP_NAME + " - " + first, window.Text);
                // The size and column width are set just before closing, so the close must be what
                // stores them.
                window.Size = new System.Drawing.Size(640, 480);
                Grid(window).Columns[1].Width = 150;
                window.Close();
            }
            // An empty path opens a window with no file, so only the stored recent list and layout
            // are checked.
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(""))
            {
                // Only recent-file items carry a Tag, so the other menu entries drop out.
                object[] recent = Ui.Menu(window, "fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Tag).Where(t => t != null).ToArray();
                Assert.Equal(new object[] { first, second }, recent);
                Assert.Equal(new System.Drawing.Size(640, 480), window.Size);
                Assert.Equal(150, Grid(window).Columns[1].Width);
            }
        }

        [Fact]
        public void XmlFileSavedFromTheGridReadsBackTheSameCells()
        {
            using (GarveTix_Line_List_Editor talWindow = new GarveTix_Line_List_Editor(Ui.TempFile("apps.tal", TwoApps)))
            {
                // The .xml path is derived from a temporary .tal name. Saving with that extension
                // is expected to write XML, which a second window then loads.
                string xmlFile = Path.ChangeExtension(Ui.TempFile("apps.tal", ""), ".xml");
                Assert.True(new CRallaNiaEditor().TalFileSave(Grid(talWindow), xmlFile));

                using (GarveTix_Line_List_Editor xmlWindow = new GarveTix_Line_List_Editor(xmlFile))
                {
                    // Columns 0 to 8 must match row for row, so the XML form keeps every shown
                    // field.
                    for (int column = 0; column <= 8; column++)
                        Assert.Equal(Ui.Column(Grid(talWindow), column), Ui.Column(Grid(xmlWindow), column));
                }
            }
        }

        [Fact]
        public void XmlFileOfAnotherVersionLeavesTheGridEmpty()
        {
            // Minimal XML: a TAL root with a VERSION attribute, and one Application with an Id
            // attribute plus AppName and FileName elements. Version 009 is expected to be refused,
            // as in the tab-separated case.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<TAL VERSION=\"009\">\n  <Application Id=\"1001\">\n"
                + "    <AppName>Pump1</AppName>\n    <FileName>pump.exe</FileName>\n  </Application>\n</TAL>\n";
            using (GarveTix_Line_List_Editor window = new GarveTix_Line_List_Editor(Ui.TempFile("new.xml", xml)))
            {
                Assert.Empty(Ui.Column(Grid(window), 0));
            }
        }
    }
}
