/*
 * Exercises EasyDataGridView and some form helpers through their public calls on forms that are
 * really shown. Every grid test goes through WithGrid, which builds a fresh three-column grid from
 * the shared Rows fixture and then resets the undo manager, so tests can count undo steps and can
 * expect the fixture order back after undoing. Many tests chain edits, undos and redos on one
 * grid, so each step's assertions depend on the state the earlier steps left. The clipboard, the
 * mouse cursor and the PDF folder named by PRINT_PDF_FOLDER are shared with the rest of the
 * system.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Easy.IO;
using FormsAndControls;
using Xunit;

namespace Tests
{
    public class EasyDataGridViewTests
    {
        /// <summary>
        /// Runs the test on an STA thread with a grid of the given rows (columns a, b, c) on a shown form.
        /// </summary>
        static void WithGrid(string[][] aasRows, Action<EasyDataGridView> test)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    EasyDataGridView grid = new EasyDataGridView();
                    grid.Dock = DockStyle.Fill;
                    form.Controls.Add(grid);
                    // The form is shown before the columns and rows are added, so the grid has a
                    // window and a layout when tests ask for display rectangles or cursor
                    // positions.
                    form.Show();
                    grid.AddColumns(new List<string> { "a", "b", "c" });
                    foreach (string[] asRow in aasRows)
                        grid.AddRow(new List<string>(asRow));
                    // Reset runs after the rows are added, so building the fixture leaves no steps
                    // to undo.
                    grid.UndoRedoManager.Reset();
                    Application.DoEvents();
                    test(grid);
                }
            });
        }

        /// <summary>
        /// Column a holds 3, 1, 2 out of order for the sort and total tests. Column b has "Apple
        /// pie" and "apple", which differ in case and in word boundaries, for the find tests.
        /// </summary>
        static readonly string[][] Rows = { new[] { "3", "Apple pie", "x" }, new[] { "1", "apple", "y" }, new[] { "2", "pear", "z" } };

        /// <summary>
        /// The new row is not in the result: with the fixture, RowCount is 4 but three values come
        /// back, as the later assertions after Undo show.
        /// </summary>
        static string[] Column(EasyDataGridView grid, int iColumn)
        {
            List<string> ls;
            grid.GetColumn(iColumn, out ls);
            return ls.ToArray();
        }

        [Fact]
        public void ColumnsRowsAndValues()
        {
            WithGrid(Rows, grid =>
            {
                List<string> lsNames;
                grid.GetColumnNames(out lsNames);
                Assert.Equal(new List<string> { "a", "b", "c" }, lsNames);
                Assert.Equal(4, grid.RowCount); // three rows and the new row
                Assert.Equal("pear", grid.GetValue(2, 1));
                Assert.Equal(2, grid.GetColumnIndex("c"));
                grid.SetColumnName(2, "cc");
                Assert.Equal("cc", grid.GetColumnName(2));
                // Inserting at 1 shifts the old columns right, so "apple", which was at column 1
                // of row 1, is now at column 2.
                grid.InsertColumn("new", 1);
                Assert.Equal("new", grid.GetColumnName(1));
                Assert.Equal("apple", grid.GetValue(1, 2));
                // The empty row goes in at index 1 and pushes the "apple" row to 2. Row headers
                // count from 1, so row 1's header reads "2".
                grid.OnInsertRow(1);
                grid.SetRowNumbers();
                Assert.Equal("2", grid.Rows[1].HeaderCell.Value);
                Assert.Equal("", grid.GetValue(1, 0));
                Assert.Equal("apple", grid.GetValue(2, 2));
                int iValue;
                Assert.True(grid.GetNumber(0, 0, out iValue));
                Assert.Equal(3, iValue);
            });
        }

        [Fact]
        public void FindAndReplace()
        {
            WithGrid(Rows, grid =>
            {
                int iRow, iColumn;
                // The second argument sets case sensitivity. Without it, "apple" first matches
                // "Apple pie" at row 0, column 1, character 0. With it, the search moves on to the
                // exact "apple" in row 1.
                Assert.Equal(0, grid.Find("apple", false, false, false, false, 0, 0, out iRow, out iColumn));
                Assert.Equal(new[] { 0, 1 }, new[] { iRow, iColumn });
                Assert.Equal(0, grid.Find("apple", true, false, false, false, 0, 0, out iRow, out iColumn));
                Assert.Equal(new[] { 1, 1 }, new[] { iRow, iColumn });
                // The third argument asks for whole words: "pie" starts at character 6 of "Apple
                // pie", while "pi" is not a whole word there, so the search gives -1 and row -1.
                Assert.Equal(6, grid.Find("pie", false, true, false, false, 0, 0, out iRow, out iColumn));
                Assert.Equal(-1, grid.Find("pi", false, true, false, false, 0, 0, out iRow, out iColumn));
                Assert.Equal(-1, iRow);
                // The fifth argument treats the text as a regular expression: "e[a]r" matches
                // "ear" in "pear" at character 1.
                Assert.Equal(1, grid.Find("e[a]r", false, false, false, true, 0, 0, out iRow, out iColumn));
                Assert.Equal(new[] { 2, 1 }, new[] { iRow, iColumn });
                // without restarting, a search from the last row does not come back to the first
                Assert.Equal(-1, grid.Find("Apple", true, false, false, false, 2, 0, out iRow, out iColumn));
                // With the fourth argument set, the search from row 2 wraps around and finds
                // "Apple" at character 0 of row 0.
                Assert.Equal(0, grid.Find("Apple", true, false, true, false, 2, 0, out iRow, out iColumn));

                grid.ClearSelection();
                grid.Rows[2].Cells[1].Selected = true;
                grid.Rows[1].Cells[1].Selected = true;
                int iIndexFound;
                // Only the two selected cells, "pear" and "apple", are searched, without case.
                // "APPLE" is found in row 1, while "pie" is not found even though row 0 holds it.
                Assert.Equal(0, grid.FindInSelectedCells("APPLE", false, false, 0, out iIndexFound, out iRow, out iColumn));
                Assert.Equal(1, iRow);
                Assert.Equal(-1, grid.FindInSelectedCells("pie", false, false, 0, out iIndexFound, out iRow, out iColumn));

                // The first argument is the character position: "pie" at 6 becomes "cake", then
                // "Apple" at 0 becomes "Cherry".
                grid.ReplaceInCellValue(6, 0, 1, "pie", "cake");
                Assert.Equal("Apple cake", grid.GetValue(0, 1));
                grid.ReplaceInCellValue(0, 0, 1, "Apple", "Cherry");
                Assert.Equal("Cherry cake", grid.GetValue(0, 1));
            });
        }

        [Fact]
        public void CopyPasteAndDelete()
        {
            WithGrid(Rows, grid =>
            {
                grid.ClearSelection();
                grid.Rows[0].Cells[0].Selected = true;
                grid.Rows[0].Cells[1].Selected = true;
                // Two cells of one row are copied as one tab-separated line. Trim removes whatever
                // whitespace surrounds it on the clipboard.
                grid.OnCopy();
                Assert.Equal("3\tApple pie", Clipboard.GetText().Trim());
                // copy with nothing selected keeps what was copied last
                grid.ClearSelection();
                grid.OnCopy();
                Assert.Equal("3\tApple pie", Clipboard.GetText().Trim());

                // Three lines of two cells are pasted from the current cell (1,1). They fill
                // columns 1 and 2 of rows 1 to 3, and row 3 is created for the paste, so its
                // column 0 is empty.
                Clipboard.SetText("7\t8\n9\t10\n11\t12");
                grid.ClearSelection();
                grid.CurrentCell = grid.Rows[1].Cells[1];
                grid.OnPaste(1, 1);
                Assert.Equal(new[] { "3", "1", "2", "" }, Column(grid, 0));
                Assert.Equal(new[] { "Apple pie", "7", "9", "11" }, Column(grid, 1));
                Assert.Equal(new[] { "x", "8", "10", "12" }, Column(grid, 2));
                // One Undo reverts the whole paste, including the added row, so column 1 is back
                // to the three fixture values.
                grid.Undo();
                Assert.Equal(new[] { "Apple pie", "apple", "pear" }, Column(grid, 1));

                // pasted into cells selected in one row, the words go left to right whatever the selection order
                Clipboard.SetText("a\tb\tc");
                grid.ClearSelection();
                grid.Rows[1].Cells[2].Selected = true;
                grid.Rows[1].Cells[0].Selected = true;
                grid.Rows[1].Cells[1].Selected = true;
                grid.OnPaste(1, 0);
                Assert.Equal(new[] { "a", "b", "c" }, new[] { grid.GetValue(1, 0), grid.GetValue(1, 1), grid.GetValue(1, 2) });
                grid.Undo();

                grid.ClearSelection();
                grid.Rows[0].Cells[1].Selected = true;
                grid.Rows[2].Cells[2].Selected = true;
                // Two cells that are not next to each other are cleared in place, with no rows
                // removed, and a single Undo restores both.
                grid.OnDelete();
                Assert.Equal("", grid.GetValue(0, 1));
                Assert.Equal("", grid.GetValue(2, 2));
                grid.Undo();
                Assert.Equal("Apple pie", grid.GetValue(0, 1));
                Assert.Equal("z", grid.GetValue(2, 2));
            });
        }

        [Fact]
        public void UndoRedoOfCellEditAndRows()
        {
            WithGrid(Rows, grid =>
            {
                // The edit goes through the undo manager, so Undo and Redo switch the cell between
                // "apple" and "plum".
                grid.SetCellValueUndoRedo(grid.Rows[1].Cells[1], "plum");
                Assert.Equal("plum", grid.GetValue(1, 1));
                grid.Undo();
                Assert.Equal("apple", grid.GetValue(1, 1));
                grid.Redo();
                Assert.Equal("plum", grid.GetValue(1, 1));

                // An empty row is inserted at the top; the count of 5 includes the new row. Redo
                // inserts the empty row again, and the following Undo leaves the fixture for the
                // next step.
                grid.OnInsertRow(0);
                Assert.Equal(5, grid.RowCount);
                grid.Undo();
                Assert.Equal(4, grid.RowCount);
                Assert.Equal("3", grid.GetValue(0, 0));
                grid.Redo();
                Assert.Equal(5, grid.RowCount);
                Assert.Equal("", grid.GetValue(0, 0));
                grid.Undo();

                grid.ClearSelection();
                // With row 0 fully selected, OnDeleteRows removes the "3" row. Undo puts it back
                // at index 0 with its values, and after the Redo there is nothing left to redo.
                grid.Rows[0].Selected = true;
                grid.OnDeleteRows(0);
                Assert.Equal(new[] { "1", "2" }, Column(grid, 0));
                grid.Undo();
                Assert.Equal(new[] { "3", "1", "2" }, Column(grid, 0));
                Assert.Equal("Apple pie", grid.GetValue(0, 1));
                grid.Redo();
                Assert.Equal(new[] { "1", "2" }, Column(grid, 0));
                Assert.False(grid.UndoRedoManager.CanRedo());
            });
        }

        [Fact]
        public void UndoRedoOfColumns()
        {
            WithGrid(Rows, grid =>
            {
                // Inserting a column is one undo step; Redo puts "new" back at index 1, and the
                // Undo that follows restores the fixture columns for the delete step.
                grid.InsertColumn("new", 1);
                Assert.Equal(4, grid.ColumnCount);
                grid.Undo();
                Assert.Equal(3, grid.ColumnCount);
                Assert.Equal("b", grid.GetColumnName(1));
                grid.Redo();
                Assert.Equal("new", grid.GetColumnName(1));
                grid.Undo();

                // Deleting column "b" moves "c" to index 1. Undo restores both the name and the
                // values of "b".
                grid.DeleteColumn(1);
                Assert.Equal("c", grid.GetColumnName(1));
                grid.Undo();
                Assert.Equal("b", grid.GetColumnName(1));
                Assert.Equal(new[] { "Apple pie", "apple", "pear" }, Column(grid, 1));
                grid.Redo();
                Assert.Equal(2, grid.ColumnCount);
            });
        }

        [Fact]
        public void UndoRedoOfSort()
        {
            WithGrid(Rows, grid =>
            {
                // Sorting the same column twice first sorts it ascending and then reverses it.
                // Each sort is its own undo step, so two Undos return to the fixture order 3, 1,
                // 2.
                grid.SortColumn(0);
                Assert.Equal(new[] { "1", "2", "3" }, Column(grid, 0));
                grid.SortColumn(0);
                Assert.Equal(new[] { "3", "2", "1" }, Column(grid, 0));
                grid.Undo();
                Assert.Equal(new[] { "1", "2", "3" }, Column(grid, 0));
                grid.Undo();
                Assert.Equal(new[] { "3", "1", "2" }, Column(grid, 0));
                grid.Redo();
                Assert.Equal(new[] { "1", "2", "3" }, Column(grid, 0));
                grid.Redo();
                Assert.Equal(new[] { "3", "2", "1" }, Column(grid, 0));

                // a new sort after undoing all steps starts again from the stored order
                grid.Undo();
                grid.Undo();
                // Column 1's sort is undone back to 3, 1, 2, the order stored before that sort.
                grid.SortColumn(1);
                grid.Undo();
                Assert.Equal(new[] { "3", "1", "2" }, Column(grid, 0));
            });
        }

        [Fact]
        public void ColumnMoveEndsWithColumnsInDisplayOrder()
        {
            WithGrid(Rows, grid =>
            {
                // The flag is set by the grid's OnColumnMovedStop event, which the loop below
                // waits for.
                bool bStopped = false;
                grid.OnColumnMovedStop += () => bStopped = true;
                // Mono's DisplayIndex setter does not shift the other columns: "a" lands at 1
                grid.Columns[0].DisplayIndex = 2;
                // Messages are pumped up to 50 times with 20 ms pauses, about one second, so the
                // grid can finish the move and raise the event.
                for (int i = 0; i < 50 && !bStopped; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(bStopped);
                // After the move, column index follows display order: "b" is column 0 and carries
                // its values with it, "a" is column 1, and the move can be undone.
                Assert.Equal("b", grid.GetColumnName(0));
                Assert.Equal(1, grid.Columns[1].DisplayIndex);
                Assert.Equal(new[] { "Apple pie", "apple", "pear" }, Column(grid, 0));
                Assert.Equal(new[] { "3", "1", "2" }, Column(grid, 1));
                Assert.True(grid.UndoRedoManager.CanUndo());
            });
        }

        [Fact]
        public void CsvRoundTripTotalsAndUniqueValue()
        {
            WithGrid(Rows, grid =>
            {
                Csv csv;
                grid.GetCsv(out csv, ";");
                List<string> lsLine;
                Assert.True(csv.GetLine(0, out lsLine));
                Assert.Equal(new List<string> { "a", "b", "c" }, lsLine);
                Assert.False(csv.GetLine(4, out lsLine));

                EasyDataGridView copy = new EasyDataGridView();
                copy.Parent = grid.Parent;
                // The CSV's first line becomes the copy's column names and the rest its rows,
                // while a Csv with no lines gives false.
                Assert.True(copy.SetToCsv(csv));
                Assert.Equal("c", copy.GetColumnName(2));
                Assert.Equal(new[] { "Apple pie", "apple", "pear" }, Column(copy, 1));
                Assert.False(copy.SetToCsv(new Csv()));

                double dTotal;
                // The total of column 0 is 3 + 1 + 2 = 6.
                Assert.True(grid.GetTotal(0, out dTotal));
                Assert.Equal(6, dTotal);
                int iUnique;
                // Counting up from 1, the values 1, 2 and 3 are all in column 0, so the first free
                // value is 4. Starting from 0, the value 0 is free at once.
                grid.GetFirstUniqueValue(0, 1, out iUnique);
                Assert.Equal(4, iUnique);
                grid.GetFirstUniqueValue(0, 0, out iUnique);
                Assert.Equal(0, iUnique);
            });
        }

        [Fact]
        public void ColumnUnderTheMouse()
        {
            WithGrid(Rows, grid =>
            {
                // The cursor is put at the middle of column 1's header-row cell, and then 50
                // pixels right of the grid, where no column lies.
                Rectangle r = grid.GetCellDisplayRectangle(1, 0, false);
                Cursor.Position = grid.PointToScreen(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                Assert.Equal(1, grid.GetColumnByMousePosition());
                Cursor.Position = grid.PointToScreen(new Point(grid.Width + 50, 5));
                Assert.Equal(-1, grid.GetColumnByMousePosition());
                // Column x positions start after the row headers: column 0 at RowHeadersWidth,
                // column 1 one column-0 width further.
                Assert.Equal(grid.RowHeadersWidth, grid.GetColumnXPosition(0));
                Assert.Equal(grid.RowHeadersWidth + grid.Columns[0].Width, grid.GetColumnXPosition(1));
            });
        }

        [Fact]
        public void FindWithinASelectedBlock()
        {
            WithGrid(Rows, grid =>
            {
                grid.ClearSelection();
                // Selecting columns 1 and 2 in all three rows forms a block, and the overload
                // without start arguments searches only inside it.
                for (int i = 0; i < 3; i++)
                {
                    grid.Rows[i].Cells[1].Selected = true;
                    grid.Rows[i].Cells[2].Selected = true;
                }
                int iRow, iColumn;
                // "z" is found at character 0 of row 2, column 2.
                Assert.Equal(0, grid.Find("z", false, false, false, out iRow, out iColumn));
                Assert.Equal(new[] { 2, 2 }, new[] { iRow, iColumn });
                Assert.Equal(-1, grid.Find("2", false, false, false, out iRow, out iColumn)); // column 0 is left of the block
            });
        }

        [Fact]
        public void UndoAfterDeletingEveryRow()
        {
            WithGrid(Rows, grid =>
            {
                // With no new row, RowCount can reach 0 once every row is deleted.
                grid.AllowUserToAddRows = false;
                foreach (DataGridViewRow row in grid.Rows)
                    row.Selected = true;
                grid.OnDeleteRows(0);
                Assert.Equal(0, grid.RowCount);
                // Three Undo calls bring back all three rows in their old order. A later edit
                // still records an undo step.
                grid.Undo();
                grid.Undo();
                grid.Undo();
                Assert.Equal(3, grid.RowCount);
                Assert.Equal(new[] { "3", "1", "2" }, new[] { grid.GetValue(0, 0), grid.GetValue(1, 0), grid.GetValue(2, 0) });
                grid.SetCellValueUndoRedo(grid.Rows[0].Cells[0], "4");
                Assert.True(grid.UndoRedoManager.CanUndo());
            });
        }

        [Fact]
        public void PrintPutsHeadersCellsAndPageNumberOnThePage()
        {
            string sPdfFolder = Environment.GetEnvironmentVariable("PRINT_PDF_FOLDER");
            Assert.False(string.IsNullOrEmpty(sPdfFolder), "tests/run.sh sets up the PDF printer");
            // Only PDFs written after this time, less one second of slack, count as this test's
            // output.
            DateTime start = DateTime.Now;
            WithGrid(Rows, grid =>
            {
                // This is a Windows Forms timer, so it ticks on the UI thread while Print is
                // blocked in the modal print dialog. It stops itself before clicking, so it
                // accepts the dialog only once.
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                        if (form.Modal && form.AcceptButton != null)
                        {
                            timer.Stop();
                            form.AcceptButton.PerformClick();
                            return;
                        }
                };
                timer.Start();
                grid.Print();
                timer.Stop();
            });
            string sPdf = null;
            // The test checks up to 100 times, 200 ms apart, about 20 seconds, for a new PDF that
            // is not empty.
            for (int i = 0; i < 100 && sPdf == null; i++, System.Threading.Thread.Sleep(200))
                foreach (string sFile in System.IO.Directory.Exists(sPdfFolder) ? System.IO.Directory.GetFiles(sPdfFolder, "*.pdf") : new string[0])
                    if (System.IO.File.GetLastWriteTime(sFile) >= start.AddSeconds(-1) && new System.IO.FileInfo(sFile).Length > 0)
                        sPdf = sFile;
            Assert.NotNull(sPdf);
            System.Threading.Thread.Sleep(500);
            // pdftotext with -layout keeps the cells of a row on one line and writes to standard
            // output ("-"), so the patterns below can match cells separated by spaces.
            System.Diagnostics.Process pdftotext = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "-layout \"" + sPdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string sText = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            Assert.Matches(@"a\s+b\s+c", sText);
            Assert.Matches(@"3\s+Apple pie\s+x", sText);
            Assert.Matches(@"2\s+pear\s+z", sText);
            Assert.Contains("Page 1", sText);
        }
    }

    public class FormsHelpersTests
    {
        [Fact]
        public void EasyDataTableRowsAndColumnNames()
        {
            EasyDataTable table = new EasyDataTable();
            table.Columns.Add("x");
            table.Columns.Add("y");
            // Renaming column 1 lets the row be read by its new name "why".
            table.AddRow(new List<string> { "1", "2" });
            table.SetColumnName(1, "why");
            List<string> lsNames;
            table.GetColumnNames(out lsNames);
            Assert.Equal(new List<string> { "x", "why" }, lsNames);
            Assert.Equal("2", table.Rows[0]["why"]);
            // dt is the same object as table. The second call gets an unrelated DataTable, yet
            // table's row count still grows, from 3 to 4.
            System.Data.DataTable dt = table;
            table.AddRows(2, ref dt);
            Assert.Equal(3, table.Rows.Count);
            dt = new System.Data.DataTable();
            table.AddRows(1, ref dt);
            Assert.Equal(4, table.Rows.Count);
        }

        [Fact]
        public void OpenFilesRefusesUnevenFilter()
        {
            string sPath;
            Assert.False(Dialogs.OpenFiles("Open", "Text files|Images", "*.txt", out sPath));
            Assert.Equal(string.Empty, sPath);
        }

        /// <summary>
        /// Sets up the control like WithGrid does; TextNoRecentFiles is set before Initialize, and
        /// the form is shown before the test runs.
        /// </summary>
        static void WithRecentFiles(List<string> lsFiles, bool bLabelMode, Action<UserControlRecentFiles> test)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    UserControlRecentFiles recent = new UserControlRecentFiles();
                    recent.TextNoRecentFiles = "no recent files";
                    recent.Initialize(lsFiles, bLabelMode);
                    form.Controls.Add(recent);
                    form.Show();
                    Application.DoEvents();
                    test(recent);
                }
            });
        }

        static Label LabelAt(UserControlRecentFiles recent, int i)
        {
            // Labels are named lb1, lb2 and so on, so index i maps to "lb" + (i + 1).
            return (Label)recent.Controls["lb" + (i + 1)];
        }

        [Fact]
        public void RecentFilesLabelModeClickAndHover()
        {
            // Two files fill the first two labels; the third label stays empty.
            List<string> lsFiles = new List<string> { "/data/first.ess", "/data/second.ess" };
            WithRecentFiles(lsFiles, true, recent =>
            {
                Assert.Equal("/data/second.ess", LabelAt(recent, 1).Text);
                Assert.Equal("", LabelAt(recent, 2).Text);
                string sClicked = null;
                recent.OnFileClicked += sPath => sClicked = sPath;
                // Hovering a label colours it DarkBlue, and moving to another label sets it back
                // to RoyalBlue. A left mouse down on the hovered label raises OnFileClicked with
                // that label's path.
                recent.OnMouseMove(LabelAt(recent, 1), new Point(1, 1));
                Assert.Equal(Color.DarkBlue, LabelAt(recent, 1).ForeColor);
                recent.OnMouseMove(LabelAt(recent, 0), new Point(1, 1));
                Assert.Equal(Color.RoyalBlue, LabelAt(recent, 1).ForeColor);
                recent.OnMouseMove(LabelAt(recent, 1), new Point(1, 1));
                recent.OnMouseDown(LabelAt(recent, 1), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.Equal("/data/second.ess", sClicked);

                // shown modeless, the point is in the control's coordinates
                recent.ShownInModalles = true;
                Label label = LabelAt(recent, 0);
                recent.OnMouseMove(recent, new Point(label.Left + 2, label.Top + 2));
                recent.OnMouseDown(recent, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.Equal("/data/first.ess", sClicked);

                // The private _toolTip field is read by reflection to check that a label's tooltip
                // holds the full path.
                ToolTip toolTip = (ToolTip)typeof(UserControlRecentFiles).GetField("_toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(recent);
                Assert.Equal("/data/first.ess", toolTip.GetToolTip(label));
            });
        }

        [Fact]
        public void RecentFilesLabelModeShortensALongPath()
        {
            // The path is much wider than the control. The label keeps the start and puts "..."
            // before the file name, so the text fits.
            string sPath = "/tmp/" + new string('x', 100) + "/recent/holidays-20longshow.ess";
            WithRecentFiles(new List<string> { sPath }, true, recent =>
            {
                Label label = LabelAt(recent, 0);
                Assert.StartsWith("/tmp/xx", label.Text);
                Assert.EndsWith("...holidays-20longshow.ess", label.Text);
                using (Graphics g = recent.CreateGraphics())
                    Assert.True(g.MeasureString(label.Text, label.Font).Width < recent.Width);
            });
        }

        [Fact]
        public void RecentFilesWithoutFilesShowsText()
        {
            // With no files, the first label shows TextNoRecentFiles, and a click raises no event.
            WithRecentFiles(new List<string>(), true, recent =>
            {
                Assert.Equal("no recent files", LabelAt(recent, 0).Text);
                bool bClicked = false;
                recent.OnFileClicked += sPath => bClicked = true;
                recent.OnMouseDown(recent, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.False(bClicked);
            });
        }

        [Fact]
        public void RecentFilesListModeSelectsItemUnderMouse()
        {
            // In list mode the list box is shown and the labels are hidden. Hovering an item
            // selects it, and a point below all the items clears the selection to -1.
            WithRecentFiles(new List<string> { "/data/one.ess", "/data/two.ess" }, false, recent =>
            {
                ListBox list = (ListBox)recent.Controls["lbxRecentFiles"];
                Assert.True(list.Visible);
                Assert.False(LabelAt(recent, 0).Visible);
                Assert.Equal(new object[] { "/data/one.ess", "/data/two.ess" }, list.Items.Cast<object>());
                Rectangle r = list.GetItemRectangle(0);
                recent.OnMouseMove(list, new Point(r.X + 5, r.Y + r.Height / 2));
                Assert.Equal("/data/one.ess", list.SelectedItem);
                recent.OnMouseMove(list, new Point(r.X + 5, list.Height + 100));
                Assert.Equal(-1, list.SelectedIndex);
            });
        }
    }
}
