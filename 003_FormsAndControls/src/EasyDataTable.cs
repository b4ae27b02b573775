/*
 * Extends DataTable with helpers that fill rows from string lists, append empty rows, and read or
 * rename columns by position.
 */
using System.Collections.Generic;
using System.Data;

namespace FormsAndControls
{
    public class EasyDataTable : DataTable
    {
        public EasyDataTable()
        {
        }

        /// <summary>
        /// Values go into columns by position. A list longer than the column count makes the
        /// DataRow indexer throw, and a shorter one leaves the remaining columns at their defaults.
        /// </summary>
        public void AddRow(List<string> lsRow)
        {
            DataRow drow = NewRow();
            for (int i = 0; i < lsRow.Count; i++)
            {
                drow[i] = lsRow[i];
            }
            Rows.Add(drow);
        }

        /// <summary>
        /// Appends iNRows rows that hold only default values; zero or a negative count adds none.
        /// </summary>
        public void AddRows(int iNRows, ref DataTable dt)
        {
            for (int i = 0; i < iNRows; i++)
            {
                DataRow dr= NewRow();
                Rows.Add(dr);
            }

        }

        public void SetColumnName(int iColumn, string sNewColumnName)
        {
            DataColumn dcColumn = Columns[iColumn];
            dcColumn.ColumnName = sNewColumnName;
        }

        public void GetColumnNames(out List<string> lsColumnNames)
        {
            lsColumnNames = new List<string>();
            foreach (DataColumn dc in Columns)
            {
                lsColumnNames.Add(dc.ColumnName);
            }
        }

        public string GetColumnName(int i)
        {
            return Columns[i].ColumnName;
        }
    }
}
