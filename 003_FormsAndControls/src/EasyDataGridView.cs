/*
 * Extends the WinForms DataGridView into a grid of string cells that can be edited, copied and
 * pasted through the clipboard, searched and replaced, exported to and rebuilt from a Csv, sorted
 * and printed. Most editing methods report the change to an EDataGridViewUndoRedoManager before or
 * as they apply it, which is why the constructor binds the manager to the grid first. Several
 * loops stop before the last row, which the code treats as the grid's new-row placeholder. A
 * column drag is caught in OnColumnDisplayIndexChanged and finished by a short timer, which
 * rewrites the content in display order so that each column's Index and DisplayIndex match again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

using System.Linq;
using System.Windows.Forms;


using Easy;
using Easy.IO;
using Easy.General;
using FormsAndControls.DataGridViewUndoRedo;


namespace FormsAndControls
{
    public class EasyDataGridView : DataGridView
    {

        #region Delegates and Events
        public delegate void CellValueChanged(int iRow, int iColumn);
        /// <summary>
        /// Each string is a "row;column" pair, the format OnPaste builds for every cell it changed.
        /// </summary>
        public delegate void CellValuesChanged(List<String> lsRowColumnPair);
        public delegate void ColumnsMovedStart();
        public delegate void ColumnsMovedStop();

        public event ColumnsMovedStart OnColumnMovedStart;
        public event ColumnsMovedStop OnColumnMovedStop;
        public event CellValueChanged OnCellValueChanged;
        public event CellValuesChanged OnCellValuesChanged;
        #endregion

        #region Fields
        /// <summary>
        /// Direction of the last SortColumn call; it flips only when the same column is sorted
        /// again.
        /// </summary>
        private ListSortDirection lscSortDirection;
        /// <summary>
        /// Last clipboard content that held text, reused by OnCopy when the current selection
        /// yields no text.
        /// </summary>
        private DataObject dataObject;
        /// <summary>
        /// Set around programmatic column inserts and removals so the display-index shifts they
        /// cause are not handled as a user drag.
        /// </summary>
        private bool bIgnoreEvent;
        private EDataGridViewUndoRedoManager undoRedoManager = new EDataGridViewUndoRedoManager();
        /// <summary>
        /// Absolute distance of the drag being tracked; -1 means no drag is in progress and the
        /// next display-index change starts one.
        /// </summary>
        private int iMoveColumnMaxJump = -1;
        /// <summary>
        /// Counts the display-index events seen during the current drag; reaching
        /// iMoveColumnMaxJump starts the end-of-move timer.
        /// </summary>
        private int iMoveColumnMaxJumpResult = -1;
        private System.Windows.Forms.Timer timerOnColumnMoveEnded = new System.Windows.Forms.Timer();
        /// <summary>
        /// Column of the previous SortColumn call, or -1; sorting the same column again reverses
        /// the direction.
        /// </summary>
        private int iLastColumnIndexSorted = -1;
        #endregion

        #region Properties
        /// <summary>
        /// Lets a caller reset the remembered column, for example to -1, so the next SortColumn
        /// starts ascending again.
        /// </summary>
        public int LastColumnIndexSorted { set { iLastColumnIndexSorted = value; } }
        public EDataGridViewUndoRedoManager UndoRedoManager { get { return undoRedoManager; } }
        #endregion

        public EasyDataGridView()
        {

            // The manager receives the grid itself, so it must exist before any edit is recorded.
            undoRedoManager.Initialize(this);
        }

        /// <summary>
        /// Adds iNColumns columns with empty header text by passing a list of empty names to
        /// AddColumns, which also turns automatic sorting off.
        /// </summary>
        public void AddColumns(int iNColumns)
        {
            List<String> lsEmptyColumnNames = new List<String>();
            for (int i = 0; i < iNColumns; i++)
            {
                lsEmptyColumnNames.Add(String.Empty);
            }

            AddColumns(lsEmptyColumnNames);
        }

        public void SetFocus()
        {
            Select();
        }

        public void AddColumns(List<String> lsColumnNames)
        {
            for (int i = 0; i < lsColumnNames.Count; i++)
            {
                AddColumn(lsColumnNames[i]);
            }

            // Programmatic sort mode stops header clicks from sorting on their own; sorting then
            // only happens through SortColumn. AddColumn alone leaves each column's default sort
            // mode.
            SetSortingOff();
        }

        public string GetValue(DataGridViewCell Cell)
        {
            return GetValue(Cell.RowIndex, Cell.ColumnIndex);
        }

        public string GetValue(int iRow, int iColumn)
        {
            DataGridViewRow dgvRow = Rows[iRow];
            return GetValue(dgvRow, iColumn);
        }

        /// <summary>
        /// A null cell gives String.Empty. The value is cast to String, so a cell that holds
        /// another type makes the cast throw InvalidCastException.
        /// </summary>
        public string GetValue(DataGridViewRow row, int iColumn)
        {
            String sValue = (String)row.Cells[iColumn].Value;
            if (sValue == null)
            {
                sValue = String.Empty;
            }
            return sValue;
        }

        public void SetSortingOff()
        {
            foreach (DataGridViewColumn dgvc in Columns)
            {
                dgvc.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public void AddRows(int iNRows)
        {
            for (int i = 0; i < iNRows; i++)
            {
                Rows.Add();
            }
        }
        /// <summary>
        /// Removes both the columns and the rows of the given table; the grid is not touched.
        /// </summary>
        public void ClearTable(ref DataTable dt)
        {
            dt.Columns.Clear();
            dt.Clear();
        }
        public void Clear()
        {
            Columns.Clear();
        }

        /// <summary>
        /// Header texts ordered by DisplayIndex, as the user sees them after dragging, rather than
        /// by collection index.
        /// </summary>
        public void GetColumnNamesInDisplayOrder(out List<string> lsColumnNames)
        {
            lsColumnNames = new List<string>();
            List<DataGridViewColumn> lsOrderedColumns = GetSortedColumns();

            foreach (DataGridViewColumn dgvColumn in lsOrderedColumns)
            {
                lsColumnNames.Add(dgvColumn.HeaderText);
            }
        }


        public void GetColumnNames(out List<string> lsColumnNames)
        {
            lsColumnNames = new List<string>();
            DataGridViewColumnCollection dgc = Columns;
            foreach (DataGridViewColumn column in dgc)
            {
                lsColumnNames.Add(column.HeaderText);
            }
        }

        public string GetColumnName(int i)
        {
            return Columns[i].HeaderText;
        }

        /// <summary>
        /// Exact, case-sensitive header match; with duplicate headers the lowest index wins, and -1
        /// means no column has that name.
        /// </summary>
        public int GetColumnIndex(string sName)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].HeaderText == sName)
                {
                    return i;
                }

            }
            return -1;
        }

        /// <summary>
        /// Binds the grid to a new empty DataTable and hands the same table back so the caller can
        /// fill it.
        /// </summary>
        public void InitializeDataGridView(out DataTable dt)
        {
            dt = new DataTable();
            DataSource = dt;
        }

        public void SetColumnName(int iColumn, string sNewColumnName)
        {
            Columns[iColumn].HeaderText = sNewColumnName;
        }


        /// <summary>
        /// Returns -1 for an index outside the column range, including any index when there are no
        /// columns.
        /// </summary>
        public int GetColumnXPosition(int iColumn)
        {
            List<int> liPositions;
            GetColumnXPositions(out liPositions);
            if (iColumn < 0 || iColumn >= liPositions.Count)
            {
                return -1;
            }
            return liPositions[iColumn];
        }

        /// <summary>
        /// Left edges in pixels, starting after the row headers. Example: RowHeadersWidth 40 and
        /// widths 100, 80, 60 give 40, 140, 220; the width of the last column is never added
        /// because no edge follows it.
        /// </summary>
        public void GetColumnXPositions(out List<int> liPositions)
        {
            liPositions = new List<int>();
            int iWidth = RowHeadersWidth;

            if (ColumnCount == 0)
            {
                return;
            }

            liPositions.Add(iWidth);

            for (int i = 0; i < ColumnCount - 1; i++)
            {
                iWidth = iWidth + Columns[i].Width;
                liPositions.Add(iWidth);
            }
        }

        public void SetRowNumbers()
        {
            SetRowNumbers(String.Empty, String.Empty);
        }



        public void SetRowNumbers(string sPrefixNumber, string sPostFixNumber)
        {
            // Stops before the last row, the same placeholder row that GetCsv and GetColumn leave
            // out.
            for (int i = 0; i < Rows.Count - 1; i++)
            {
                SetRowNumber(i, sPrefixNumber, sPostFixNumber);
            }
        }

        public void SetRowNumber(int iRow, string sPrefixNumber, string sPostFixNumber)
        {
            if (iRow >= RowCount)
            {
                return;
            }
            // Example: prefix "R" and postfix ")" make the header of row 0 read "R1)".
            Rows[iRow].HeaderCell.Value = string.Format("{0}{1}{2}", sPrefixNumber, iRow + 1, sPostFixNumber);
        }


        /// <summary>
        /// Builds a text-box column with the given header; no undo record is made, so callers that
        /// need undo use InsertColumn.
        /// </summary>
        public void AddColumn(string sName)
        {
            DataGridViewColumn dgvColumn = new DataGridViewColumn();
            dgvColumn.HeaderText = sName;




            // Cell template 
            dgvColumn.CellTemplate = new DataGridViewTextBoxCell();

            Columns.Add(dgvColumn);
        }

        public void OnInsertColumn(int i)
        {
            InsertColumn(String.Empty, i);
        }

        public void InsertColumn(string sColumnName, int iColumn)
        {
            DataGridViewColumn dgvColumn = new DataGridViewColumn();
            // The undo record is made before the insert, while iColumn still describes the
            // position to be filled.
            undoRedoManager.OnColumnAdded(iColumn, sColumnName);
            dgvColumn.HeaderText = sColumnName;

            dgvColumn.CellTemplate = new DataGridViewTextBoxCell();
            // Inserting shifts the DisplayIndex of later columns; the flag keeps
            // OnColumnDisplayIndexChanged from recording that as a drag.
            bIgnoreEvent = true;
            Columns.Insert(iColumn, dgvColumn);
            bIgnoreEvent = false;
        }

        public int GetColumnByMousePosition()
        {
            // HitTest reports column -1 when the cursor is over the row headers or outside any
            // column.
            Point point = PointToClient(Cursor.Position);
            return HitTest(point.X, point.Y).ColumnIndex;
        }

        public void AddRow(List<String> lsRow)
        {
            AddRows(1);
            // Rows.Add places the new row above the placeholder row, so it sits at RowCount - 2.
            // Values are copied up to the shorter of cell count and list length: with 3 columns
            // and 5 values, only the first 3 are used.
            DataGridViewRow dgvr = Rows[RowCount - 2];
            for (int i = 0; i < dgvr.Cells.Count && i < lsRow.Count; i++)
            {
                dgvr.Cells[i].Value = lsRow[i];
            }
        }

        /// <summary>
        /// Prints with page numbers in the footer and column widths scaled to the page, and only
        /// after the user confirms the print dialog.
        /// </summary>
        public void Print()
        {
            DGVPrinter printer = new DGVPrinter();
            printer.SubTitleFormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            printer.PageNumbers = true;
            printer.PageNumberInHeader = false;
            printer.PorportionalColumns = true;
            printer.HeaderCellAlignment = StringAlignment.Near;
            printer.FooterSpacing = 15;

            if (DialogResult.OK == printer.DisplayPrintDialog())
            {
                printer.PrintNoDisplay(this);

            }
        }

        public void Undo()
        {
            UndoRedoManager.Undo();
        }

        public void Redo()
        {
            UndoRedoManager.Redo();
        }

        public void OnDeleteRows(int iLastRowSelected)
        {

            // Commits any edit in progress so the rows handed to the undo manager hold their
            // current values.
            EndEdit();
            // With no whole rows selected, the row given by the caller is recorded; the
            // placeholder row is recorded too but never removed.
            if (SelectedRows.Count == 0)
            {
                DataGridViewRow row = Rows[iLastRowSelected];
                undoRedoManager.OnDeleteRow(row);

                if (!row.IsNewRow)
                {
                    Rows.Remove(row);
                }
            }
            else if (SelectedRows.Count == Rows.Count)
            {
                // the last row is recorded first, so the first Undo inserts row 0 into the empty grid
                for (int i = Rows.Count - 1; i >= 0; i--)
                {
                    undoRedoManager.OnDeleteRow(Rows[i]);
                }
                Rows.Clear();
            }
            else
            {
                // The undo manager sees the full selection before any row goes, then each row
                // except the placeholder is removed.
                undoRedoManager.OnRowsDeleted(SelectedRows);
                foreach (DataGridViewRow row in SelectedRows)
                {
                    if (!row.IsNewRow)
                    {
                        Rows.Remove(row);
                    }
                }
            }
        }

        public void OnInsertRow(int iRow)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Recorded before the insert, as with columns, so the index refers to the position the
            // new empty row will take.
            undoRedoManager.OnInsertRow(iRow);
            Rows.Insert(iRow, row);
        }


        public void DeleteColumn(int iColumnClicked)
        {
            undoRedoManager.OnColumnDeleted(iColumnClicked);
            // Same guard as in InsertColumn: removing a column renumbers the display indexes of
            // the columns after it.
            bIgnoreEvent = true;
            Columns.RemoveAt(iColumnClicked);
            bIgnoreEvent = false;
        }

        /// <summary>
        /// Unlike GetValue, this returns null for an empty cell; a non-string value makes the cast
        /// throw.
        /// </summary>
        public string GetCell(int iRow, int iColumn)
        {
            return (string)Rows[iRow].Cells[iColumn].Value;
        }


        /// <summary>
        /// Forwards the value the cell held before the edit, and whether the edit created a row, so
        /// the manager can restore both.
        /// </summary>
        public void OnEndEdit(string sPreviousItemValue, int iRow, int iColumn, bool bRowAdded)
        {
            undoRedoManager.OnEndEdit(sPreviousItemValue, iRow, iColumn, bRowAdded);

            if (OnCellValueChanged != null)
            {
                this.OnCellValueChanged(iRow, iColumn);
            }
        }

        public void SetCellValue(int iRow, int iColumn, string s)
        {
            SetCellValue(iRow, iColumn, s, true);
        }

        /// <summary>
        /// A null value is stored as String.Empty, so cells written here always hold a string.
        /// Passing false for the flag writes silently.
        /// </summary>
        public void SetCellValue(int iRow, int iColumn, string s, bool bSendOnCellValueChangedEvent)
        {
            if (s == null)
            {
                s = String.Empty;
            }
            Rows[iRow].Cells[iColumn].Value = s;
            if (bSendOnCellValueChangedEvent && OnCellValueChanged != null)
            {
                this.OnCellValueChanged(iRow, iColumn);
            }
        }

        /// <summary>
        /// Returns the raw value, null for a never-filled cell; GetValue is the variant that maps
        /// null to String.Empty.
        /// </summary>
        public string GetCellValue(int iRow, int iColumn)
        {
            return (string)Rows[iRow].Cells[iColumn].Value;
        }

        public string GetCellValue(DataGridViewCell Cell)
        {
            return GetCellValue(Cell.RowIndex, Cell.ColumnIndex);
        }

        /// <summary>
        /// Counts the '\n'-separated lines of the clipboard text, so text ending in a line break
        /// counts one extra empty line: "a\nb\n" gives 3. Any exception while reading gives 0.
        /// </summary>
        public int GetRowCountCopiedCells()
        {
            string sCopiedText = string.Empty;
            string[] arrWords;

            try
            {
                sCopiedText = Clipboard.GetText();

                //in Windows, "\n" is represented by: "\r\n"
                sCopiedText = sCopiedText.Replace("\r\n", "\n");


                arrWords = sCopiedText.Split('\n');

            }
            catch (Exception)
            {

                return 0;
            }
            return arrWords.Length;

        }

        /// <summary>
        /// Number of distinct row indexes among the selected cells: cells in rows 1, 1 and 4 give
        /// 2.
        /// </summary>
        public int GetRowCountSelectedCells()
        {
            List<int> liRowsSelected = new List<int>();
            if (SelectedCells.Count < 1)
            {
                return 0;
            }

            foreach (DataGridViewCell cell in SelectedCells)
            {
                if (liRowsSelected.IndexOf(cell.RowIndex) == -1)
                {
                    liRowsSelected.Add(cell.RowIndex);
                }
            }
            return liRowsSelected.Count;
        }

        public void OnCopy()
        {


            DataObject dataObject = GetClipboardContent();

            // GetClipboardContent gives null when no cell is selected, so the text check below
            // sees String.Empty in that case too.
            String s = dataObject == null ? String.Empty : dataObject.GetText();   // null when no cell is selected

            if (s == String.Empty)
            {
                if (this.dataObject != null)
                {
                    dataObject = this.dataObject;
                }
                else
                {
                    return;
                }
            }

            // The data is copied so it stays after the grid is gone; the call is retried 2 times,
            // 50 ms apart, if the clipboard is busy.
            Clipboard.SetDataObject(dataObject, true, 2, 50);
            this.dataObject = dataObject;

        }

        /// <summary>
        /// Pastes clipboard text with its first line at the clicked row and its first field at the
        /// clicked column. Only cells whose value actually changes are recorded for undo, with
        /// their old values, and new rows created for the placeholder row are recorded as ROWADDED.
        /// Each written cell raises OnCellValueChanged through SetCell, and OnCellValuesChanged is
        /// raised once at the end with the changed cells.
        /// </summary>
        public void OnPaste(int iRowClicked, int iColumnClicked)
        {
            List<String> lsModifiedCells = new List<String>();


            bool bRowAdded;
            EDataGridViewUndoRedoChange dataUndoRedoOriginal = new EDataGridViewUndoRedoChange();
            EDataGridViewUndoRedoChanges dataUndoRedoNewRow = new EDataGridViewUndoRedoChanges();
            bRowAdded = false;

            try
            {
                string sCopiedText = Clipboard.GetText();


                //in Windows, "\n" is represented by: "\r\n"
                sCopiedText = sCopiedText.Replace("\r\n", "\n");


                string[] arrRows = sCopiedText.Split('\n');

                string[] arrDataRow;
                string sCell;
                int iCellIndex;
                int iLeadingTextColumns; // one for each row, if required
                DataGridViewCell dataGridViewCell;

                int iRowIndexDestination = iRowClicked;
                int iColumnIndexDestination = iColumnClicked;

                // With more than one selected cell the paste is done by
                // PasteFromSingleSelectedCell, which records its own undo entry; the return inside
                // try also skips the notification steps at the end.
                if (SelectedCells.Count > 1)
                {
                    PasteFromSingleSelectedCell(arrRows);
                    return;
                }

                foreach (String item in arrRows)
                {
                    // An empty line, such as the one after a trailing line break, still moves the
                    // destination down one row.
                    if (item.Length < 1)
                    {
                        iRowIndexDestination++;
                        continue;
                    }

                    // Lines that would land below the last row are dropped.
                    if (iRowIndexDestination < RowCount)
                    {
                        arrDataRow = item.Split('\t');

                        iLeadingTextColumns = 0;


                        // A line with more fields than the grid has columns is taken to start with
                        // an extra field, which is skipped. Example: 3 columns and the line
                        // "1\ta\tb\tc" write a, b and c from the clicked column on.
                        if (arrDataRow.Length > ColumnCount)
                        {
                            iLeadingTextColumns = 1;
                        }


                        for (int j = iLeadingTextColumns; j < arrDataRow.Length; j++)
                        {
                            iCellIndex = iColumnIndexDestination + j - iLeadingTextColumns;
                            sCell = arrDataRow[j];

                            // Empty fields leave the existing cell unchanged, and fields past the
                            // last column are dropped.
                            if (iCellIndex < ColumnCount && sCell != null && sCell != "")
                            {
                                // Writing into the placeholder row first adds a real row; after
                                // Rows.Add, RowCount grows, so later fields of the same line do
                                // not add another.
                                if (iRowIndexDestination == RowCount - 1)
                                {
                                    bRowAdded = true;
                                    Rows.Add();
                                    dataUndoRedoNewRow.Add(new EDataGridViewUndoRedoChange(EDataGridViewUndoRedoChange.UndoType.ROWADDED, iRowIndexDestination));
                                }

                                dataGridViewCell = this[iCellIndex, iRowIndexDestination];
                                // Unchanged cells are skipped, so neither the undo entry nor the
                                // changed-cell list holds them.
                                if (dataGridViewCell.Value == null || dataGridViewCell.Value.ToString() != sCell)
                                {

                                    dataUndoRedoOriginal.AddUndoRedoItem(new EDataGridViewUndoRedoItem(GetValue(iRowIndexDestination, iCellIndex), iRowIndexDestination, iCellIndex));

                                    SetCell(dataGridViewCell, arrDataRow[j]);

                                    // The "row;column" key, checked with IndexOf, keeps each cell
                                    // once in the list passed to OnCellValuesChanged.
                                    string sModifiedCell = String.Format("{0};{1}", iRowIndexDestination, iCellIndex);

                                    if (lsModifiedCells.IndexOf(sModifiedCell) == -1)
                                    {
                                        lsModifiedCells.Add(sModifiedCell);

                                    }
                                }
                            }
                        }
                        iRowIndexDestination++;
                    }
                }
            }
            catch (FormatException)
            {
                //there is no text in the clipboard to paste
            }
            // Called even when nothing changed, with whatever changes were collected before any
            // FormatException.
            undoRedoManager.OnPaste(dataUndoRedoNewRow, dataUndoRedoOriginal);
            if (bRowAdded)
            {
                SetRowNumbers();
            }
            if (OnCellValuesChanged != null)
            {
                this.OnCellValuesChanged(lsModifiedCells);
            }
        }

        /// <summary>
        /// Fills the selected cells in reading order (top row first, left to right) and repeats the
        /// clipboard content when there are more cells than values. iRowIndex steps through the tab
        /// fields of the current clipboard line and iColumnIndex through the lines, both wrapping.
        /// Example: clipboard "a\nb" and four selected cells give a, b, a, b; one line "x\ty" and
        /// three cells give x, y, x.
        /// </summary>
        private void PasteFromSingleSelectedCell(string[] arrRows)
        {
            int iRowIndex;
            int iColumnIndex;
            int iLastRowAdded = -1;
            string sText;
            List<DataGridViewCell> lsColumnDataGridViewCell;
            EDataGridViewUndoRedoChange dataUndoRedoOriginal = new EDataGridViewUndoRedoChange();
            EDataGridViewUndoRedoChanges dataUndoRedoNewRow = new EDataGridViewUndoRedoChanges();

            if (arrRows.Length < 1)
            {
                return;
            }
            iLastRowAdded = -1;
            dataUndoRedoOriginal = new EDataGridViewUndoRedoChange();

            iRowIndex = -1;
            iColumnIndex = 0;

            string sData = arrRows[0];
            string[] arrWords;

            arrWords = sData.Split('\t');


            // Only reached from OnPaste with more than one selected cell, so the ordered list is
            // never empty here.
            GetCellsInOrder(SelectedCells, out lsColumnDataGridViewCell);

            // When the selection reaches the placeholder row, a real row is added first and
            // recorded as ROWADDED for undo.
            if (lsColumnDataGridViewCell[lsColumnDataGridViewCell.Count - 1].RowIndex == RowCount - 1)
            {
                iLastRowAdded = lsColumnDataGridViewCell[lsColumnDataGridViewCell.Count - 1].RowIndex;
                dataUndoRedoNewRow.Add(new EDataGridViewUndoRedoChange(EDataGridViewUndoRedoChange.UndoType.ROWADDED, iLastRowAdded));
                Rows.Add();
            }

            foreach (DataGridViewCell dgvCell in lsColumnDataGridViewCell)
            {
                iRowIndex++;
                // arrWords is refreshed for every cell, so this wrap test uses the field count of
                // the line read for the previous cell.
                if (iRowIndex >= arrWords.Length)
                {
                    iRowIndex = 0;
                    iColumnIndex++;
                    if (iColumnIndex >= arrRows.Length)
                    {
                        iColumnIndex = 0;
                    }
                }

                sData = arrRows[iColumnIndex];
                arrWords = sData.Split('\t');

                sText = arrWords[iRowIndex];

                int iRowIndexDestination = dgvCell.RowIndex;
                // A cell that reports a row index one past iLastRowAdded is written to
                // iLastRowAdded instead, so its value lands in the row added above.
                if (iLastRowAdded != -1 && iLastRowAdded == iRowIndexDestination - 1)
                {
                    iRowIndexDestination = iLastRowAdded;
                }
                // The old value is stored before SetCellValue overwrites it, using the same row
                // index that is about to be written.
                dataUndoRedoOriginal.UndoRedoItems.Add(new EDataGridViewUndoRedoItem(GetValue(dgvCell), iRowIndexDestination, dgvCell.ColumnIndex));

                SetCellValue(iRowIndexDestination, dgvCell.ColumnIndex, sText);
            }
            undoRedoManager.OnPaste(dataUndoRedoNewRow, dataUndoRedoOriginal);
        }

        /// <summary>
        /// Orders the selection by repeatedly moving the first cell, by row then column, from a
        /// working copy to the result; a selection of n cells takes n scans, plus a last one that
        /// finds the copy empty.
        /// </summary>
        private void GetCellsInOrder(DataGridViewSelectedCellCollection sc, out List<DataGridViewCell> lsColumnDataGridViewCell)
        {
            List<DataGridViewCell> lsDataGridViewCellOriginal = new List<DataGridViewCell>();

            foreach (DataGridViewCell dgvCell in sc)
            {
                lsDataGridViewCellOriginal.Add(dgvCell);
            }

            lsColumnDataGridViewCell = new List<DataGridViewCell>();
            DataGridViewCell dgvResult;
            do
            {
                dgvResult = GetFirstCell(lsDataGridViewCellOriginal);
                if (dgvResult != null)
                {
                    lsColumnDataGridViewCell.Add(dgvResult);
                    lsDataGridViewCellOriginal.Remove(dgvResult);
                }
            }

            while (dgvResult != null);
        }

        /// <summary>
        /// Bounding box of the selection. With no cells the minimums stay Int32.MaxValue and the
        /// maximums Int32.MinValue.
        /// </summary>
        private void GetRowColumnMinMax(DataGridViewSelectedCellCollection sc, out int iRowMin, out int iColumnMin, out int iRowMax, out int iColumnMax)
        {

            iColumnMin = Int32.MaxValue;
            iRowMin = Int32.MaxValue;
            iColumnMax = Int32.MinValue;
            iRowMax = Int32.MinValue;

            foreach (DataGridViewCell dgvCell in sc)
            {

                if (dgvCell.ColumnIndex < iColumnMin)
                {
                    iColumnMin = dgvCell.ColumnIndex;
                }

                if (dgvCell.ColumnIndex > iColumnMax)
                {
                    iColumnMax = dgvCell.ColumnIndex;
                }

                if (dgvCell.RowIndex < iRowMin)
                {
                    iRowMin = dgvCell.RowIndex;
                }

                if (dgvCell.RowIndex > iRowMax)
                {
                    iRowMax = dgvCell.RowIndex;
                }
            }
        }


        /// <summary>
        /// Picks the cell with the lowest row and, within that row, the lowest column; an empty
        /// list gives null. Example: (2,0), (1,3), (1,1) as (row, column) ends with (1,1): row 1
        /// resets the column search at (1,3), and (1,1) then beats column 3.
        /// </summary>
        private DataGridViewCell GetFirstCell(List<DataGridViewCell> lsDataGridViewCell)
        {

            int iRowMin = Int32.MaxValue;
            int iColumnMin = Int32.MaxValue;
            DataGridViewCell dgvResult = null;
            foreach (DataGridViewCell dgvCell in lsDataGridViewCell)
            {
                if (dgvCell.RowIndex <= iRowMin)
                {
                    if (dgvCell.RowIndex < iRowMin)
                        iColumnMin = Int32.MaxValue;    // a higher row starts the column search anew
                    iRowMin = dgvCell.RowIndex;

                    if (dgvCell.ColumnIndex < iColumnMin)

                    {
                        iColumnMin = dgvCell.ColumnIndex;
                        dgvResult = dgvCell;
                    }
                }

            }
            return dgvResult;
        }

        /// <summary>
        /// The selection is copied to a list first so the undo record and the writes cover the same
        /// cells. Subscribers see OnCellValueChanged once from SetCell and once more from the loop
        /// for each cell.
        /// </summary>
        public void SetCellValueUndoRedo(DataGridViewSelectedCellCollection SelectedCells, string sNewValue)
        {
            List<DataGridViewCell> lsCells = new List<DataGridViewCell>();
            foreach (DataGridViewCell Cell in SelectedCells)
            {
                lsCells.Add(Cell);
            }
            undoRedoManager.OnEndEdit(lsCells, sNewValue);

            foreach (DataGridViewCell Cell in lsCells)
            {
                SetCell(Cell, sNewValue);
                if (this.OnCellValueChanged != null)
                {
                    this.OnCellValueChanged(Cell.RowIndex, Cell.ColumnIndex);
                }

            }

        }


        /// <summary>
        /// Records the old state through OnEndEdit before the value is written; listeners are
        /// notified by SetCell and again below.
        /// </summary>
        public void SetCellValueUndoRedo(DataGridViewCell cell, string sNewValue)
        {

            undoRedoManager.OnEndEdit(cell, sNewValue);
            SetCell(cell, sNewValue);

            if (this.OnCellValueChanged != null)
            {
                this.OnCellValueChanged(cell.RowIndex, cell.ColumnIndex);
            }
        }


        private void SetCell(DataGridViewCell cell, String sNewValue)
        {
            SetCellValue(cell.RowIndex, cell.ColumnIndex, sNewValue);
        }


        public void OnDelete()
        {
            Delete();
        }

        /// <summary>
        /// Clears the selection by writing "" through the undo path, so Undo restores the deleted
        /// values.
        /// </summary>
        private void Delete()
        {
            SetCellValueUndoRedo(SelectedCells, "");
        }

        /// <summary>
        /// Writes a header line, then one line per row except the last. Null cells are set to
        /// String.Empty in the grid itself before being read.
        /// </summary>
        public void GetCsv(out Csv csv, String sDelimiter)
        {
            csv = new Csv();


            csv.Separator = sDelimiter;

            // Column Names


            List<String> lsColumnHeaders;
            GetColumnNames(out lsColumnHeaders);
            csv.AddLine(lsColumnHeaders);

            // Row Data

            List<String> lsRowValue;
            DataGridViewRow dgvRow;
            for (int i = 0; i < Rows.Count - 1; i++)
            {
                dgvRow = Rows[i];
                lsRowValue = new List<string>();
                foreach (DataGridViewCell cell in dgvRow.Cells)
                {
                    if (cell.Value == null)
                    {
                        cell.Value = String.Empty;
                    }
                    lsRowValue.Add(cell.Value.ToString());
                }
                csv.AddLine(lsRowValue);
            }

        }

        /// <summary>
        /// Returns false when the Csv has no first line. A header line whose length matches the
        /// column count renames the columns in place and clears the rows; otherwise the columns are
        /// rebuilt from it. Every later line is then added as a row through AddRow.
        /// </summary>
        public bool SetToCsv(Csv csv)
        {
            // Column Names

            int i = 0;
            List<String> lsRow;
            if (!csv.GetLine(i, out lsRow))
            {
                return false;
            }

            if (lsRow.Count != ColumnCount)
            {
                Columns.Clear();
                foreach (string sHeader in lsRow)
                {
                    AddColumn(sHeader);
                }

            }
            else
            {

                Rows.Clear();

                for (int j = 0; j < lsRow.Count; j++)
                {
                    SetColumnName(j, lsRow[j]);
                }
            }



            i = 1;
            while (csv.GetLine(i, out lsRow))
            {
                AddRow(lsRow);
                i++;
            }

            return true;
        }

        /// <summary>
        /// Each row, except the placeholder, is reordered into display order. Example: columns A,
        /// B, C shown as C, A, B give indexes 2, 0, 1, so the row a, b, c becomes c, a, b.
        /// </summary>
        public void GetRowsInDisplayOrder(out List<List<string>> llsRow)
        {
            llsRow = new List<List<string>>();
            List<int> liIndex = GetShownColumnsIndexes();
            List<String> lsRowOriginal;
            List<String> lsRowDisplaySorted;

            foreach (DataGridViewRow dgvr in Rows)
            {
                if (dgvr.IsNewRow)
                    continue;
                GetRow(dgvr, out lsRowOriginal);
                lsRowDisplaySorted = new List<string>();
                foreach (int i in liIndex)
                {
                    lsRowDisplaySorted.Add(lsRowOriginal[i]);
                }

                llsRow.Add(lsRowDisplaySorted);
            }
        }

        /// <summary>
        /// Collection index of each column, listed in display order.
        /// </summary>
        private List<int> GetShownColumnsIndexes()
        {
            List<int> liIndex = new List<int>();
            List<DataGridViewColumn> lsOrderedColumns = GetSortedColumns();
            foreach (DataGridViewColumn dgvColumn in lsOrderedColumns)
            {
                liIndex.Add(dgvColumn.HeaderCell.ColumnIndex);
            }

            return liIndex;
        }

        public void GetRow(int iRow, out List<String> lsRow)
        {

            GetRow(Rows[iRow], out lsRow);
        }
        public void GetRow(DataGridViewRow dgvr, out List<String> lsRow)
        {


            lsRow = new List<String>();
            String sValue;
            foreach (DataGridViewCell cell in dgvr.Cells)
            {
                if (cell.Value == null)
                {
                    sValue = String.Empty;
                }
                else
                {
                    sValue = cell.Value.ToString();
                }
                lsRow.Add(sValue);
            }
        }

        /// <summary>
        /// Reads every row except the last; null cells come back as String.Empty through GetValue.
        /// </summary>
        public void GetColumn(int iColumn, out List<String> lsColumnValues)
        {
            lsColumnValues = new List<string>();
            for (int i = 0; i < RowCount - 1; i++)
            {
                lsColumnValues.Add(GetValue(i, iColumn));
            }
        }

        /// <summary>
        /// With one selected cell the search starts in the cell to its right, or at the start of
        /// the next row past the last column, and may wrap to the top once. Example: 5 columns and
        /// the cell at row 2, column 4 start the search at row 3, column 0. Any other selection
        /// searches the bounding box of the selected cells row by row without wrapping, and no
        /// selection gives -1 because the minimum row stays above the maximum.
        /// </summary>
        public int Find(string sFindWhat, bool bCaseSensitive, bool bWholeWord, bool bUseExpressions, out int iRowFound, out int iColumnFound)
        {
            int iColumnMin = 0;
            int iRowMin = 0;
            int iColumnMax = ColumnCount;
            int iRowMax = RowCount;
            bool bRestartAtBeginning = false;

            var Cells = SelectedCells;






            if (Cells.Count == 1)
            {
                iRowMin = Cells[0].RowIndex;
                iColumnMin = Cells[0].ColumnIndex;
                iColumnMin++;

                if (iColumnMin >= ColumnCount)
                {
                    iColumnMin = 0;
                    iRowMin++;
                }
                bRestartAtBeginning = true;
            }
            else
            {
                GetRowColumnMinMax(Cells, out iRowMin, out iColumnMin, out iRowMax, out iColumnMax);
                // the block is searched row by row, from its first column to its last (inclusive)
                int iResult = iRowFound = iColumnFound = -1;
                // Each row is searched separately so the search stays between iColumnMin and
                // iColumnMax, with iColumnMax + 1 as the exclusive end.
                for (int iRow = iRowMin; iResult == -1 && iRow <= iRowMax; iRow++)
                    iResult = Find(sFindWhat, bCaseSensitive, bWholeWord, false, bUseExpressions, iRow, iColumnMin, iRow + 1, iColumnMax + 1, out iRowFound, out iColumnFound);
                return iResult;
            }



            return Find(sFindWhat, bCaseSensitive, bWholeWord, bRestartAtBeginning, bUseExpressions, iRowMin, iColumnMin, iRowMax, iColumnMax, out iRowFound, out iColumnFound);
        }

        /// <summary>
        /// Searches from the start cell to the end of the grid, using the full row and column
        /// counts as exclusive ends.
        /// </summary>
        public int Find(string sFindWhat, bool bCaseSensitive,
            bool bWholeWord, bool bRestartAtBeginning, bool bUseRegularExpressions, int iStartRow, int iStartColumn,
            out int iRowFound, out int iColumnFound)
        {
            int iColumnMax = ColumnCount;
            int iRowMax = RowCount;
            return Find(sFindWhat, bCaseSensitive, bWholeWord, bRestartAtBeginning, bUseRegularExpressions, iStartRow, iStartColumn,
            iRowMax, iColumnMax, out iRowFound, out iColumnFound);
        }

        /// <summary>
        /// Scans rows from iStartRow to iEndRow and columns up to iEndColumn, both ends exclusive;
        /// iStartColumn applies to the first row only. The result of Easy.IO.Text.IsEqual is
        /// returned unchanged, and -1 means no match. Example: start at row 3, column 2 with 5
        /// columns scans columns 2 to 4 of row 3, then all columns of later rows.
        /// </summary>
        public int Find(string sFindWhat, bool bCaseSensitive,
            bool bWholeWord, bool bRestartAtBeginning, bool bUseRegularExpressions, int iStartRow, int iStartColumn,
   int iEndRow, int iEndColumn,
            out int iRowFound, out int iColumnFound)
        {



            iColumnFound = -1;
            iRowFound = -1;



            int iResult;
            int iRestartAt = 0;
            iResult = -1;

            // A negative start row is moved to row 0; the start column is left as given.
            if (iStartRow < 0)
            {
                iStartRow = 0;
            }
            do
            {
                String sValue;
                for (int iRow = iStartRow; iResult == -1 && iRow < iEndRow; iRow++)
                {
                    for (int iColumn = iStartColumn; iResult == -1 && iColumn < iEndColumn; iColumn++)
                    {
                        sValue = GetValue(iRow, iColumn);

                        iResult = Easy.IO.Text.IsEqual(sValue, sFindWhat, bWholeWord, bCaseSensitive, false, bUseRegularExpressions);



                        if (iResult != -1)
                        {
                            iColumnFound = iColumn;
                            iRowFound = iRow;
                        }
                    }
                    iStartColumn = 0;
                }


                // A second pass, run only when restarting is allowed, covers the range from row 0,
                // column 0; at most two passes are made.
                iRestartAt++;
                iStartColumn = 0;
                iStartRow = 0;
            } while (iResult == -1 && bRestartAtBeginning && iRestartAt < 2);
            return iResult;
        }


        /// <summary>
        /// Walks SelectedCells in the collection's own order, not by position, and skips entries
        /// before iStartIndexSelectedCells. The position of a match is returned so the next call
        /// can continue from that index plus one. Regular expressions are always off here.
        /// </summary>
        public int FindInSelectedCells(string sFindWhat, bool bCaseSensitive, bool bWholeWord,
            int iStartIndexSelectedCells,
            out int iStartIndexSelectedCellsFound, out int iRowFound, out int iColumnFound)
        {

            int iResult;
            string sValue;

            int iIndexSelectedCells = -1;

            iStartIndexSelectedCellsFound = -1;
            iColumnFound = -1;
            iRowFound = -1;


            iResult = -1;

            foreach (DataGridViewCell cell in SelectedCells)
            {
                iIndexSelectedCells++;
                if (iIndexSelectedCells >= iStartIndexSelectedCells)
                {
                    sValue = GetValue(cell.RowIndex, cell.ColumnIndex);

                    iResult = Easy.IO.Text.IsEqual(sValue, sFindWhat, bWholeWord, bCaseSensitive, false, false);
                    if (iResult != -1)
                    {

                        iRowFound = cell.RowIndex;
                        iColumnFound = cell.ColumnIndex;
                        iStartIndexSelectedCellsFound = iIndexSelectedCells;
                        return iResult;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Finds the smallest integer not below iStart that is absent from the column, after the
        /// values are converted by Lists.ConvertList. Example: values 1, 2, 4 and start 1 give 3.
        /// </summary>
        public void GetFirstUniqueValue(int iColumn, int iStart, out int iUniqueID)
        {

            iUniqueID = -1;
            List<String> lsIDs;
            List<int> liIDs = new List<int>();
            int iID = iStart;

            GetColumn(iColumn, out lsIDs);

            Lists.ConvertList(lsIDs, out liIDs);

            while (liIDs.IndexOf(iID) != -1)
            {
                iID++;
            }
            iUniqueID = iID;
        }



        /// <summary>
        /// The cell's display rectangle moved into screen coordinates; width and height are
        /// unchanged.
        /// </summary>
        public Rectangle GetLocation(int iRow, int iColumn)
        {
            Rectangle r;
            Point Location = new Point();

            r = GetCellDisplayRectangle(iColumn, iRow, false);
            Location.X = r.X;
            Location.Y = r.Y;
            Location = this.PointToScreen(Location);
            r.X = Location.X;
            r.Y = Location.Y;

            return r;
        }






        /// <summary>
        /// Empty or non-integer text gives false, with iValue left at 0 by int.TryParse.
        /// </summary>
        public bool GetNumber(int iRow, int iColumn, out int iValue)
        {

            String sValue = GetValue(iRow, iColumn);

            return int.TryParse(sValue, out iValue);
        }


        public string GetCurrentCellValue()
        {
            return GetCellValue(CurrentCell);
        }



        public void SetCurrentCellValue(string sValue)
        {
            // The undo record is made before the write, while the cell still holds its old value.
            undoRedoManager.OnEndEdit(CurrentCell, sValue);
            SetCellValue(CurrentCell.RowIndex, CurrentCell.ColumnIndex, sValue);

        }

        /// <summary>
        /// When the match starts at 0 and is as long as the whole value, the cell is replaced
        /// outright. Otherwise the match is cut out and the new text is put in its place. Example:
        /// "abcabc" with iIndex 3, find "abc" and replace "X" becomes "abcX".
        /// </summary>
        public void ReplaceInCellValue(int iIndex, int iRowFound, int iColumnFound, string sFindWhat, string sReplaceWith)
        {
            if (iIndex == 0 && sFindWhat.Length == GetCellValue(iRowFound, iColumnFound).Length)
            {
                SetCellValue(iRowFound, iColumnFound, sReplaceWith);
                return;
            }
            String sValue = GetCellValue(iRowFound, iColumnFound);

            sValue = sValue.Remove(iIndex, sFindWhat.Length);
            sValue = sValue.Insert(iIndex, sReplaceWith);
            SetCellValue(iRowFound, iColumnFound, sValue);


        }

        /// <summary>
        /// Moves one cell right, to the start of the next row after the last column, and back to 0,
        /// 0 after the last row. Example: with 3 columns, row 1 column 2 becomes row 2 column 0.
        /// </summary>
        public void GetNextRowAndColumn(ref int iRowFound, ref int iColumnFound)
        {
            iColumnFound = iColumnFound + 1;

            if (iColumnFound >= ColumnCount)
            {
                iColumnFound = 0;
                iRowFound = iRowFound + 1;
            }

            if (iRowFound >= RowCount)
            {
                iColumnFound = 0;
                iRowFound = 0;
            }
        }

        /// <summary>
        /// Positions match the input names; a name with no column gives -1 at its position.
        /// </summary>
        public List<int> GetColumnIndexes(List<string> lsColumnNames)
        {
            List<int> liColumnIndexes = new List<int>();
            foreach (string sColumnName in lsColumnNames)
            {
                liColumnIndexes.Add(GetColumnIndex(sColumnName));
            }
            return liColumnIndexes;
        }



        /// <summary>
        /// Like GetCsv but with columns in display order; used to rebuild the grid after a column
        /// drag.
        /// </summary>
        void GetCsvInDisplayOrder(out Csv csv, string sDelimiter)
        {
            csv = new Csv();
            csv.Separator = sDelimiter;

            // Column Names


            List<String> lsColumnHeaders;
            GetColumnNamesInDisplayOrder(out lsColumnHeaders);
            csv.AddLine(lsColumnHeaders);

            List<List<String>> llsRow;

            GetRowsInDisplayOrder(out llsRow);

            for (int i = 0; i < llsRow.Count; i++)
            {
                csv.AddLine(llsRow[i]);
            }
        }

        /// <summary>
        /// Columns ordered by DisplayIndex; each position is found by a linear search in
        /// GetDisplayColumn.
        /// </summary>
        private List<DataGridViewColumn> GetSortedColumns()
        {
            List<DataGridViewColumn> lsOrderedColumns = new List<DataGridViewColumn>();
            DataGridViewColumn dgvColumn;

            for (int i = 0; i < Columns.Count; i++)
            {
                dgvColumn = GetDisplayColumn(i);
                lsOrderedColumns.Add(dgvColumn);
            }
            return lsOrderedColumns;
        }

        /// <summary>
        /// Returns null when no column has the given display index.
        /// </summary>
        private DataGridViewColumn GetDisplayColumn(int iDisplayIndex)
        {

            foreach (DataGridViewColumn dgvColumn in Columns)
            {
                if (dgvColumn.DisplayIndex == iDisplayIndex)
                {
                    return dgvColumn;
                }
            }
            return null;
        }


        /// <summary>
        /// Ignores programmatic inserts and removals and columns already at their own index; those
        /// early returns also skip the base event. The first remaining event of a drag records it
        /// for undo, raises OnColumnMovedStart and sets the expected count to the distance moved.
        /// Once that many events have arrived, a 200 ms timer finishes the move. Example: column 0
        /// dropped at display position 3 gives a distance of 3, so the third counted event starts
        /// the timer.
        /// </summary>
        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            if (bIgnoreEvent)
            {
                return;
            }

            int iOld;
            int iNew;


            iOld = e.Column.Index;
            iNew = e.Column.DisplayIndex;
            if (iOld == iNew)
            {
                return;
            }
            base.OnColumnDisplayIndexChanged(e);


            if (iMoveColumnMaxJump == -1)
            {
                undoRedoManager.OnColumnDragged(iOld, iNew);
                if (OnColumnMovedStart != null)
                {
                    OnColumnMovedStart();
                }
                iMoveColumnMaxJump = Math.Abs(iOld - iNew);
                iMoveColumnMaxJumpResult = 0;

            }
            iMoveColumnMaxJumpResult++;


            if (iMoveColumnMaxJumpResult == iMoveColumnMaxJump)
            {
                // The handler is added here and removed in the tick, so one drag leaves one
                // subscription.
                timerOnColumnMoveEnded.Tick += new EventHandler(timerOnColumnMoveEnded_Tick);
                timerOnColumnMoveEnded.Interval = 200;
                timerOnColumnMoveEnded.Start();

            }




        }

        void timerOnColumnMoveEnded_Tick(object sender, EventArgs e)
        {

            Csv csv;
            // The content is written out in display order and read back in, so collection order
            // becomes what the user sees; the delimiter only has to survive this round trip.
            GetCsvInDisplayOrder(out csv, "\\");
            SetToCsv(csv); //guarantees DisplayIndex and ColumnIndex are the same 
            // Runs before iMoveColumnMaxJump is reset, so the display-index events it raises only
            // push the counter past its target and do not start a new drag.
            ReAlignRowItems();
            timerOnColumnMoveEnded.Stop();

            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler added when the timer was started.
            timerOnColumnMoveEnded.Tick -= new EventHandler(timerOnColumnMoveEnded_Tick);
            iMoveColumnMaxJump = -1;
            if (OnColumnMovedStop != null)
            {
                OnColumnMovedStop();
            }
        }

        /// <summary>
        /// Sets each column's DisplayIndex to its collection index, so the drag bookkeeping sees no
        /// difference afterwards.
        /// </summary>
        private void ReAlignRowItems()
        {
            for (int i = 0; i < Columns.Count; i++)
            {

                Columns[i].DisplayIndex = i;

            }
        }

        /// <summary>
        /// Sums the column as doubles parsed with the current culture. Empty cells count as 0, text
        /// that does not parse is skipped, and the result is always true.
        /// </summary>
        public bool GetTotal(int iColumn, out double dTotal)
        {
            dTotal = 0;
            double dValue;
            String sValue;
            for (int i = 0; i < RowCount; i++)
            {
                sValue = GetValue(i, iColumn);
                if (sValue == String.Empty)
                {
                    sValue = "0";
                }
                if (double.TryParse(sValue, out dValue))
                {
                    dTotal = dTotal + dValue;
                }
            }

            return true;


        }
        /// <summary>
        /// Out-of-range columns do nothing. Repeated calls on one column alternate the direction:
        /// column 2 gives ascending, then descending, then ascending, and switching to column 1
        /// restarts at ascending.
        /// </summary>
        public void SortColumn(int iColumn)
        {
            if (iColumn < 0 || iColumn >= ColumnCount)
            {
                return;
            }
            // The sort is recorded before it runs, so the manager sees the row order from before
            // the sort.
            undoRedoManager.OnColumnSorted(iColumn);

            if (iColumn != iLastColumnIndexSorted)
            {
                lscSortDirection = ListSortDirection.Ascending;

            }
            else if (lscSortDirection == ListSortDirection.Ascending)
            {
                lscSortDirection = ListSortDirection.Descending;
            }
            else
            {
                lscSortDirection = ListSortDirection.Ascending;
            }

            iLastColumnIndexSorted = iColumn;


            Sort(Columns[iLastColumnIndexSorted], lscSortDirection);

        }

        public void SetHeaderColumnWidth(int iValue)
        {
            RowHeadersWidth = iValue;
        }

        public int GetHeaderColumnWidth()
        {
            return RowHeadersWidth;
        }

        /// <summary>
        /// Every column is first sized to its content. The last column fills the rest of the grid
        /// when the widths summed before it are smaller than the control. Example: a 500 pixel grid
        /// whose first two columns come to 250 lets the third fill.
        /// </summary>
        public void SetAllColumnWidths()
        {
            int iWidth = 0;

            for (int i = 0; i < ColumnCount; i++)
            {
                DataGridViewColumn column = Columns[i];

                if (i == ColumnCount - 1 && iWidth < this.Width)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }
                iWidth = iWidth + column.Width;
            }

            // Convert all auto sized columns to static widths.

            foreach (DataGridViewColumn dgvc in Columns)
            {
                // Reading the width before switching to None keeps the width the auto-size mode
                // produced, now as a fixed width.
                int iColWidth = dgvc.Width;
                dgvc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvc.Width = iColWidth;
            }

        }
    }
}
