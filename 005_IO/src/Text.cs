using System.Text.RegularExpressions;

namespace Easy.IO
{
    public class Text
    {
        /// <summary>
        /// returns the index of sFindWhat in sValue, or -1 when it is not found
        /// </summary>
        public static int IsEqual(string sValue, string sFindWhat, bool bWholeWord, bool bCaseSensitive, bool bFlag, bool bUseRegularExpressions)
        {
            string sPattern = bUseRegularExpressions ? sFindWhat : Regex.Escape(sFindWhat);
            if (bWholeWord)
                sPattern = @"\b" + sPattern + @"\b";
            Match match = Regex.Match(sValue, sPattern, bCaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
            return match.Success ? match.Index : -1;
        }
    }
}
