/*
 * Describes one undoable grid change: its kind, one or two indexes or a name, and the items
 * recorded for it. The constructors chain, so each longer one also sets every value of the shorter
 * ones. EDataGridViewUndoRedoChanges is a plain list of such changes.
 */
using System.Collections.Generic;

namespace FormsAndControls.DataGridViewUndoRedo
{
    public class EDataGridViewUndoRedoChange
    {
        /// <summary>
        /// NONE is the first member, so a change made with the parameterless constructor has
        /// Undotype NONE.
        /// </summary>
        public enum UndoType { NONE, CELLEDIT, ROWADDED, ROWDELETED, COLUMNADDED, COLUMNDELETED, COLUMNSORTED, COLUMNMOVED }

        private List<EDataGridViewUndoRedoItem> lsUndoRedoItems = new List<EDataGridViewUndoRedoItem>();

        public EDataGridViewUndoRedoChange()
        {
        }

        public EDataGridViewUndoRedoChange(UndoType undoType)
        {
            Undotype = undoType;
        }

        public EDataGridViewUndoRedoChange(UndoType undoType, int iIndex)
            : this(undoType)
        {
            Index = iIndex;
        }

        public EDataGridViewUndoRedoChange(UndoType undoType, int iIndex, string sItemName)
            : this(undoType, iIndex)
        {
            ItemName = sItemName;
        }

        public EDataGridViewUndoRedoChange(UndoType undoType, int iIndex, int iIndexNew)
            : this(undoType, iIndex)
        {
            IndexNew = iIndexNew;
        }

        public UndoType Undotype { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// IndexNew and ItemName have private setters, so only the matching constructors set them;
        /// otherwise they stay 0 and null.
        /// </summary>
        public int IndexNew { get; private set; }
        public string ItemName { get; private set; }

        /// <summary>
        /// Returns the live list, not a copy, so items added through it belong to this change.
        /// </summary>
        public List<EDataGridViewUndoRedoItem> UndoRedoItems
        {
            get { return lsUndoRedoItems; }
        }

        public void AddUndoRedoItem(EDataGridViewUndoRedoItem item)
        {
            lsUndoRedoItems.Add(item);
        }
    }

    public class EDataGridViewUndoRedoChanges : List<EDataGridViewUndoRedoChange>
    {
        public EDataGridViewUndoRedoChanges()
        {
        }

        /// <summary>
        /// Starts the list with the one change passed in.
        /// </summary>
        public EDataGridViewUndoRedoChanges(EDataGridViewUndoRedoChange change)
        {
            Add(change);
        }
    }
}
