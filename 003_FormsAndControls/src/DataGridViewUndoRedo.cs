/*
 * Records grid edits as paired undo and redo groups and replays them onto an EasyDataGridView.
 * Each On... handler runs when the grid changes and pushes one group onto undoChanges and one onto
 * redoChanges through AddUndo and AddRedo, so entry k of both lists describes the same user
 * action. Undo and Redo both pass each entry of a group to the private Undo(change) dispatcher,
 * which maps every change type to the grid operation that reverses it, so redo groups are stored
 * as the inverse types. DisableAdd is held true during replay so grid events raised by it record
 * nothing. Initialize must run before any handler or replay.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FormsAndControls
{
    /// <summary>
    /// One cell snapshot: the text to write back and the row and column it belongs to, taken as
    /// grid indexes at the time of recording.
    /// </summary>
    public class EDataGridViewUndoRedoItem
    {
        private string sPreviousValue;
        private int iRow;
        private int iColumn;

        public EDataGridViewUndoRedoItem(string sPreviousValue, int iRow, int iColumn)
        {
            this.sPreviousValue = sPreviousValue;
            this.iRow = iRow;
            this.iColumn = iColumn;
        }

        /// <summary>
        /// Settable so a snapshot item can be turned into a redo item that holds the new text, as
        /// OnEndEdit for several cells does.
        /// </summary>
        public string Value
        {
            get { return sPreviousValue; }
            set { sPreviousValue = value; }
        }
        public int Row
        {
            get { return iRow; }
        }
        public int Column
        {
            get { return iColumn; }
        }
        /// <summary>
        /// The only way to change the row after construction; it replaces the row index and leaves
        /// the value and column alone.
        /// </summary>
        public void SetRowAdded(int iRow)
        {
            this.iRow = iRow;
        }
    }

    /// <summary>
    /// Keeps the two histories in step: after n recorded actions with no undo, the undo index is n
    /// - 1 and the redo index is n, and Undo and Redo move both by one, so the redo index stays one
    /// above the undo index.
    /// </summary>
    public class EDataGridViewUndoRedoManager
    {
        public delegate void UndoRedoListChanged();
        /// <summary>
        /// Raised after every change to either history or index, so callers can refresh what
        /// CanUndo and CanRedo report.
        /// </summary>
        public event UndoRedoListChanged OnUndoRedoListChanged;
        public delegate void UndoRedoColumnCountChanged();
        /// <summary>
        /// Raised after a replayed step has added or removed a grid column.
        /// </summary>
        public event UndoRedoColumnCountChanged OnUndoRedoColumnCountChanged;
        /// <summary>
        /// Index of the undo group that Undo applies next; -1 means there is nothing to undo.
        /// </summary>
        private int iCurrentOperationIndexUndo = -1;
        /// <summary>
        /// Index of the redo group that Redo applies next; it equals redoChanges.Count when nothing
        /// is left to redo.
        /// </summary>
        private int iCurrentOperationIndexRedo = 0;
        /// <summary>
        /// While true, every recording method returns at once without touching either history.
        /// </summary>
        private bool blockChanges;
        private List<DataGridViewUndoRedo.EDataGridViewUndoRedoChanges> redoChanges
          = new List<DataGridViewUndoRedo.EDataGridViewUndoRedoChanges>();
        private List<DataGridViewUndoRedo.EDataGridViewUndoRedoChanges> undoChanges
          = new List<DataGridViewUndoRedo.EDataGridViewUndoRedoChanges>();

        public EDataGridViewUndoRedoManager()
        {
        }

        private EasyDataGridView dgv;

        /// <summary>
        /// Must be called before any recording or replay, because every grid read and write goes
        /// through dgv.
        /// </summary>
        public void Initialize(EasyDataGridView dgv)
        {
            this.dgv = dgv;
        }

        public int CurrentItemIndexUndo
        {
            get { return iCurrentOperationIndexUndo; }
            set { iCurrentOperationIndexUndo = value; }
        }

        public int CurrentItemIndexRedo
        {
            get { return iCurrentOperationIndexRedo; }
            set { iCurrentOperationIndexRedo = value; }
        }

        public bool DisableAdd
        {
            get { return blockChanges; }
            set { blockChanges = value; }
        }

        public bool CanUndo()
        {
            // False at -1, which is the state after every action has been undone, and whenever the
            // list is empty.
            return CurrentItemIndexUndo >= 0 && CurrentItemIndexUndo < undoChanges.Count;
        }

        public bool CanRedo()
        {
            return CurrentItemIndexRedo >= 0 && CurrentItemIndexRedo < redoChanges.Count;
        }

        public void AddRedo(DataGridViewUndoRedo.EDataGridViewUndoRedoChanges UndoRedoChanges)
        {
            if (DisableAdd) return;
            // Entries at and after the redo index belong to undone actions, and a new action
            // discards them. With 4 entries and a redo index of 2 after two undos, count is 2 and
            // entries 2 and 3 are removed before appending.
            int count = redoChanges.Count - CurrentItemIndexRedo;
            if (count > 0)
            {
                redoChanges.RemoveRange(CurrentItemIndexRedo, count);
            }
            redoChanges.Add(UndoRedoChanges);
            CurrentItemIndexRedo++;
            SendChanged();
        }

        public void AddUndo(DataGridViewUndoRedo.EDataGridViewUndoRedoChanges UndoRedoChanges)
        {
            if (DisableAdd) return;
            // The undo index points at the last applied group, so the discarded tail starts one
            // past it; with 4 entries and an undo index of 1, entries 2 and 3 are removed.
            int count = undoChanges.Count - (CurrentItemIndexUndo + 1);
            if (count > 0)
            {
                undoChanges.RemoveRange(CurrentItemIndexUndo + 1, count);
            }
            undoChanges.Add(UndoRedoChanges);
            CurrentItemIndexUndo++;
            SendChanged();
        }

        private void SendChanged()
        {
            if (OnUndoRedoListChanged != null)
            {
                OnUndoRedoListChanged();
            }
        }

        internal void Undo()
        {
            // An index out of range, including -1, makes this a no-op that raises no event.
            if (CurrentItemIndexUndo >= undoChanges.Count || CurrentItemIndexUndo < 0) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges undoChange = undoChanges[CurrentItemIndexUndo];
            // Changes in a group are applied in stored order, so the recorders put a row or column
            // insertion before the cell values that fill it.
            for (int i = 0; i < undoChange.Count; i++)
            {
                Undo(undoChange[i]);
            }
            // Both indexes move together so the redo index stays one above the undo index.
            CurrentItemIndexUndo--;
            CurrentItemIndexRedo--;
            SendChanged();
        }

        internal void Redo()
        {
            if (CurrentItemIndexRedo >= redoChanges.Count || CurrentItemIndexRedo < 0) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges redoChange = redoChanges[CurrentItemIndexRedo];
            for (int i = 0; i < redoChange.Count; i++)
            {
                // Redo groups already hold the inverse change types, so the same dispatcher that
                // reverses an action also reapplies it.
                Undo(redoChange[i]);
            }
            CurrentItemIndexRedo++;
            CurrentItemIndexUndo++;
            SendChanged();
        }

        public void Reset()
        {
            // Returns to the empty-history state of a newly created manager.
            CurrentItemIndexUndo = -1;
            CurrentItemIndexRedo = 0;
            undoChanges.Clear();
            redoChanges.Clear();
            SendChanged();            
        }

        /// <summary>
        /// Turns one recorded change into the grid operation that reverses it; recording stays
        /// disabled throughout so the grid's own events add no entries in the middle of a replay.
        /// </summary>
        private void Undo(DataGridViewUndoRedo.EDataGridViewUndoRedoChange UndoRedoChange)
        {
            this.DisableAdd = true;
            switch (UndoRedoChange.Undotype)
            {
                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT:
                    foreach (EDataGridViewUndoRedoItem item in UndoRedoChange.UndoRedoItems)
                    {
                        // Writes the stored text back by row and column position, not by row
                        // identity.
                        dgv.Rows[item.Row].Cells[item.Column].Value = item.Value;
                    }
                    break;
                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWADDED:
                    // A ROWADDED change is reversed by removing the row at its index, and row
                    // numbers are refreshed because the rows below move up.
                    dgv.Rows.Remove(dgv.Rows[UndoRedoChange.Index]);
                    dgv.SetRowNumbers();
                    break;
                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWDELETED:
                    // A ROWDELETED change inserts an empty row; its cell contents come from a
                    // CELLEDIT stored after it in the same group.
                    dgv.OnInsertRow(UndoRedoChange.Index);
                    dgv.SetRowNumbers();
                    break;
                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNADDED:
                    dgv.DeleteColumn(UndoRedoChange.Index);
                    if (OnUndoRedoColumnCountChanged != null) OnUndoRedoColumnCountChanged();
                    break;
                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNDELETED:
                    // ItemName holds the column name captured when the column was deleted, or the
                    // name passed to OnColumnAdded.
                    dgv.InsertColumn(UndoRedoChange.ItemName, UndoRedoChange.Index);
                    if (OnUndoRedoColumnCountChanged != null) OnUndoRedoColumnCountChanged();
                    break;

                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNSORTED:
                    // When no COLUMNSORTED step is counted among the applied groups,
                    // LastColumnIndexSorted is cleared before sorting. For example, redoing the
                    // only sort counts zero, because the group at the redo index is not counted
                    // yet.
                    if (GetNSortStepsStored() == 0) dgv.LastColumnIndexSorted = -1;
                    dgv.SortColumn(UndoRedoChange.Index);
                    break;
                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNMOVED:
                    // The column at IndexNew gets its display position set to Index; the undo and
                    // redo entries store this pair in swapped order.
                    dgv.Columns[UndoRedoChange.IndexNew].DisplayIndex = UndoRedoChange.Index;
                    break;
                case DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.NONE:
                    break;
            }
            DisableAdd = false;
        }

        /// <summary>
        /// Records an edit of one cell whose old text is passed in, where the edit may also have
        /// created a row. The undo group restores the cell and then removes the row. The redo group
        /// reinserts the row first and then writes the grid's current value, so this must run after
        /// the new value is in the cell.
        /// </summary>
        public void OnEndEdit(string sPreviousItemValue, int iRow, int iColumn, bool bRowAdded)
        {
            if (DisableAdd) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();

            drc = GetEDataGridViewUndoRedoChange(sPreviousItemValue, iRow, iColumn);

            drcUndo.Add(drc);
            // RowCount - 2 is the row just before the grid's last row; with RowCount 6 it records
            // row 4.
            if (bRowAdded)
                drcUndo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWADDED, dgv.RowCount - 2));
            AddUndo(drcUndo);
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            if (bRowAdded)
                drcRedo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWDELETED, dgv.RowCount - 2));

            drc = GetEDataGridViewUndoRedoChange(dgv.GetValue(iRow,iColumn), iRow, iColumn);            
            drcRedo.Add(drc);

            AddRedo(drcRedo);
        }

        /// <summary>
        /// Takes the cell's current text as the undo value, so it must run before the new value is
        /// committed; the redo value is the given sNewValue.
        /// </summary>
        public void OnEndEdit(DataGridViewCell Cell, string sNewValue)
        {
            if (DisableAdd) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc = GetEDataGridViewUndoRedoChange(dgv.GetValue(Cell.RowIndex, Cell.ColumnIndex), Cell.RowIndex, Cell.ColumnIndex);
            AddUndo(new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges(drc));
            drc = GetEDataGridViewUndoRedoChange(sNewValue, Cell.RowIndex, Cell.ColumnIndex);
            AddRedo(new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges(drc));
        }

        public void OnEndEdit(List<DataGridViewCell> Cells, string sNewValue)
        {
            if (DisableAdd) return;
            // Two separate snapshots are built because the redo snapshot is overwritten with
            // sNewValue below; sharing one set of items would overwrite the undo values as well.
            AddUndo(new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges(GetEDataGridViewUndoRedoChange(Cells)));
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc = GetEDataGridViewUndoRedoChange(Cells);
            foreach (EDataGridViewUndoRedoItem item in drc.UndoRedoItems)
            {
                item.Value = sNewValue;
            }
            AddRedo(new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges(drc));
        }

        /// <summary>
        /// Builds one CELLEDIT change that holds the current text of every given cell; an empty
        /// list gives a change with no items.
        /// </summary>
        private DataGridViewUndoRedo.EDataGridViewUndoRedoChange GetEDataGridViewUndoRedoChange(List<DataGridViewCell> Cells)
        {
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange();
            drc.Undotype = DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT;
            foreach (DataGridViewCell Cell in Cells)
            {
                drc.AddUndoRedoItem(new EDataGridViewUndoRedoItem(dgv.GetValue(Cell), Cell.RowIndex, Cell.ColumnIndex));
            }
            return drc;
        }

        /// <summary>
        /// Wraps a single value and its position in a CELLEDIT change.
        /// </summary>
        private DataGridViewUndoRedo.EDataGridViewUndoRedoChange GetEDataGridViewUndoRedoChange(string sValue, int iRowIndex, int iColumnIndex)
        {
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange();
            drc.AddUndoRedoItem(new EDataGridViewUndoRedoItem(sValue, iRowIndex, iColumnIndex));
            drc.Undotype = DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT;            
            return drc;
        }

        /// <summary>
        /// Undo removes the row at iRow, and redo inserts an empty row at the same index again.
        /// </summary>
        public void OnInsertRow(int iRow)
        {
            if (DisableAdd) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWADDED, iRow);
            drcUndo.Add(drc);
            AddUndo(drcUndo);
            drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWDELETED, iRow);
            drcRedo.Add(drc);
            AddRedo(drcRedo);
        }

        public void OnDeleteRow(DataGridViewRow row)
        {
            // The placeholder new row is never recorded.
            if (DisableAdd || row.IsNewRow) return;
            // Reads the row's index and cell values, so this must run while the row is still in
            // the grid. Undo reinserts the row and refills its cells, and redo removes it again.
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drc = GetEDataGridViewUndoRedoChange(row);
            AddUndo(drc);
            drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drc.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWADDED, row.Index));
            AddRedo(drc);
        }
        
        /// <summary>
        /// Returns an insertion of an empty row at the row's index followed by a CELLEDIT with
        /// every cell value, in that order so the row exists before it is filled.
        /// </summary>
        private DataGridViewUndoRedo.EDataGridViewUndoRedoChanges GetEDataGridViewUndoRedoChange(DataGridViewRow row)
        {
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange();
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drcUndo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWDELETED, row.Index));
            for (int i = 0; i < row.Cells.Count; i++)
            {
                drc.AddUndoRedoItem(new EDataGridViewUndoRedoItem(dgv.GetValue(row.Index,i), row.Index, i));
            }
            drc.Undotype = DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT;
            drcUndo.Add(drc);
            return drcUndo;
        }

        internal void OnRowsDeleted(DataGridViewSelectedRowCollection dgvrc)
        {
            if (DisableAdd) return;
            List<DataGridViewRow> lsDGVRows = GetListFromDataGridViewRowCollection(dgvrc);
            OnRowsDeleted(lsDGVRows);
        }

        internal void OnRowsDeleted(List<DataGridViewRow> lsDGVRows)
        {
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            if (DisableAdd) return;
            // Rows are sorted by ascending index so the undo group reinserts the lowest first.
            // After rows 2 and 5 are deleted, row 2 is restored before row 5, and each insertion
            // lands at its old position.
            BubbleSort(ref lsDGVRows);
            foreach (DataGridViewRow row in lsDGVRows)
            {                
                if(!row.IsNewRow) 
                    drcUndo.AddRange(GetEDataGridViewUndoRedoChange(row));
            }
            // A group is pushed even when every row was the placeholder, which gives an undo step
            // that changes nothing.
            AddUndo(drcUndo);
            // Redo walks the sorted list backwards, so removing row 5 before row 2 leaves the
            // lower index where it was.
            for (int i = lsDGVRows.Count - 1; i > -1; i--)
            {
                if(!lsDGVRows[i].IsNewRow)
                    drcRedo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWADDED, lsDGVRows[i].Index));
            }
            AddRedo(drcRedo);
        }

        private List<DataGridViewRow> GetListFromDataGridViewRowCollection(DataGridViewSelectedRowCollection dgvrc)
        {
            List<DataGridViewRow> lsrow = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dgvrc)
            {
                lsrow.Add(row);
            }                
            return lsrow;            
        }
 
        /// <summary>
        /// Sorts in place by ascending Index using count - 1 full passes of adjacent swaps; lists
        /// of zero or one row are left as they are.
        /// </summary>
        public void BubbleSort(ref List<DataGridViewRow> RowList)
        {
            for (int j = 1; j < RowList.Count; j++)
            {
                for (int i = 0; i < RowList.Count - 1; i++)
                {
                    if (RowList[i].Index > RowList[i + 1].Index)
                    {
                        Swap(ref RowList, i);
                    }
                }
            }
        }

        /// <summary>
        /// Exchanges the entries at first and first + 1, so first must be below Count - 1.
        /// </summary>
        public void Swap(ref List<DataGridViewRow> RowList, int first)
        {
            DataGridViewRow tmp = RowList[first];
            RowList[first] = RowList[first + 1];
            RowList[first + 1] = tmp;
        }

        /// <summary>
        /// Undo deletes the column at iIndex, and redo reinserts a column named sName at the same
        /// index.
        /// </summary>
        internal void OnColumnAdded(int iIndex, string sName)
        {
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            if (DisableAdd) return;
            drcUndo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNADDED, iIndex));
            AddUndo(drcUndo);
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drcRedo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNDELETED, iIndex, sName));
            AddRedo(drcRedo);
        }

        /// <summary>
        /// Must run before the column is removed, because it reads the column's name and every
        /// row's value in it. Undo reinserts the column and then refills it row by row, and redo
        /// deletes it again.
        /// </summary>
        internal void OnColumnDeleted(int iIndex)
        {
            if (DisableAdd) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drcUndo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNDELETED, iIndex,dgv.GetColumnName(iIndex)));
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange();
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                drc.AddUndoRedoItem(new EDataGridViewUndoRedoItem(dgv.GetValue(i, iIndex), i, iIndex));
            }
            drc.Undotype = DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT;
            drc.Index = iIndex;
            drcUndo.Add(drc);
            AddUndo(drcUndo);

            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drcRedo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNADDED, iIndex, dgv.GetColumnName(iIndex)));
            AddRedo(drcRedo);
        }

        /// <summary>
        /// Records a paste that may have added rows. The undo group restores the overwritten cells
        /// and then applies the row changes in reverse order. The redo group reinserts a row at
        /// each recorded index in forward order and then writes the values the grid holds now, so
        /// this must run after the paste is applied.
        /// </summary>
        public void OnPaste(DataGridViewUndoRedo.EDataGridViewUndoRedoChanges UndoRedoChangesFromUndoRows,
          DataGridViewUndoRedo.EDataGridViewUndoRedoChange UndoRedoChangeFromUndoCells)
        {
            if (DisableAdd) return;

            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            // The caller's change object is retyped and stored as it is, not copied.
            UndoRedoChangeFromUndoCells.Undotype = DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT;
            drcUndo.Add(UndoRedoChangeFromUndoCells);
            for (int i = UndoRedoChangesFromUndoRows.Count - 1; i > -1; i--)
            {
                drcUndo.Add(UndoRedoChangesFromUndoRows[i]);
            }
            AddUndo(drcUndo);

            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc;
            foreach (DataGridViewUndoRedo.EDataGridViewUndoRedoChange item in UndoRedoChangesFromUndoRows)
            {
                drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.ROWDELETED, item.Index);
                drcRedo.Add(drc);
            }
            string sValue;
            drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT);
            foreach (EDataGridViewUndoRedoItem undoredoItem in UndoRedoChangeFromUndoCells.UndoRedoItems)
            {
                sValue = dgv.GetValue(undoredoItem.Row, undoredoItem.Column);
                drc.AddUndoRedoItem(new EDataGridViewUndoRedoItem(sValue, undoredoItem.Row, undoredoItem.Column));
            }
            drcRedo.Add(drc);
            AddRedo(drcRedo);
        }

        /// <summary>
        /// The first sort in the applied history stores every cell value, so undoing it writes the
        /// pre-sort order back cell by cell. Later sorts store only a COLUMNSORTED step, which
        /// sorts that column again.
        /// </summary>
        internal void OnColumnSorted(int iIndex)
        {
            if (DisableAdd) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            if (GetNSortStepsStored() == 0)//it is first time, store all rows 
            {
                drc = new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.CELLEDIT);
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    foreach (DataGridViewCell Cell in row.Cells)
                    {
                        drc.UndoRedoItems.Add(new EDataGridViewUndoRedoItem(dgv.GetValue( Cell), Cell.RowIndex, Cell.ColumnIndex));
                    }
                }
                drcUndo.Add(drc);
            }
            else
            {
                drcUndo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNSORTED, iIndex));
            }
            AddUndo(drcUndo);
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drcRedo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNSORTED, iIndex));
            AddRedo(drcRedo);
        }

        /// <summary>
        /// Counts COLUMNSORTED changes in the redo groups below the redo index, which are the
        /// actions currently applied. After two sorts and one undo the redo index is 1, so it
        /// returns 1.
        /// </summary>
        private int GetNSortStepsStored()
        {
            int i = 0;
            for (int j = 0; j < CurrentItemIndexRedo && j < redoChanges.Count; j++)  // the steps done so far
                foreach (DataGridViewUndoRedo.EDataGridViewUndoRedoChange drc in redoChanges[j])
                    if (drc.Undotype == DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNSORTED) i++;

            return i;
        }

        /// <summary>
        /// Undo and redo both store COLUMNMOVED with the two indexes in opposite order, so the one
        /// handler moves the column back or forward.
        /// </summary>
        internal void OnColumnDragged(int iIndex, int iNewIndex)
        {
            if (DisableAdd) return;
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcUndo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drcUndo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNMOVED, iIndex, iNewIndex));
            AddUndo(drcUndo);
            DataGridViewUndoRedo.EDataGridViewUndoRedoChanges drcRedo = new DataGridViewUndoRedo.EDataGridViewUndoRedoChanges();
            drcRedo.Add(new DataGridViewUndoRedo.EDataGridViewUndoRedoChange(DataGridViewUndoRedo.EDataGridViewUndoRedoChange.UndoType.COLUMNMOVED, iNewIndex, iIndex));
            AddRedo(drcRedo);
        }
    }
}
