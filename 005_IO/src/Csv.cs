/*
 * Keeps CSV lines as lists of cells and copies each list in and out, so changes to a caller's list
 * never reach the stored lines.
 */
using System.Collections.Generic;

namespace Easy.IO
{
    public class Csv
    {
        private List<List<string>> m_llsLines = new List<List<string>>();

        public string Separator { get; set; }

        public void AddLine(List<string> lsLine)
        {
            m_llsLines.Add(new List<string>(lsLine));
        }

        public bool GetLine(int iLine, out List<string> lsLine)
        {
            lsLine = null;
            // Any index outside 0..Count-1 gives false with lsLine null.
            if (iLine < 0 || iLine >= m_llsLines.Count)
                return false;
            lsLine = new List<string>(m_llsLines[iLine]);
            return true;
        }
    }
}
