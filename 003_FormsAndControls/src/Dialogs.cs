using System;
using System.Windows.Forms;

namespace FormsAndControls
{
    //------------------------------------------------------------------------
    /**
    * @summary
    *   Extra functionality for windows forms
    * 
    * @class Dialogs
    * @parent none
    */
    public class Dialogs
    {
        /**
        * @summary
        *  A constructor for Dialogs.
        * 
        * @param 
        *   none
        *
        * @exception
        *   none
        */
        public Dialogs()
        {

        }

        /**
        * @summary
        *  A function to browse for a file.
        * 
        * @param
        * String title for the OpenFileDialog
        *   
        * @param
        * String file type description for the filter (ex "Text files")
        * 
        * @param
        * Extension that the files are filtered on.
        * 
        * @param
        * The actual path to the file
        *   
        * @exception
        *   none
        */
        public static bool OpenFiles(
            string sTitle, 
            string sFilterDescription, 
            string sFilterExtension, 
            out string sPath)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            sPath = String.Empty;

            string[] DescriptionArray;
            string[] ExtensionArray;
            string strFilter = String.Empty;
            ofd.Multiselect = false;
            DescriptionArray = sFilterDescription.Split('|');
            ExtensionArray = sFilterExtension.Split('|');
            if (DescriptionArray.Length != ExtensionArray.Length)
            {
                return false;
            }

            for (int i = 0; i < DescriptionArray.Length; i++)
            {
                strFilter += DescriptionArray[i];
                strFilter += "|";
                strFilter += ExtensionArray[i];
                strFilter += "|";
            }

            if (strFilter.Length > 0)
            {
                strFilter = strFilter.Substring(0, strFilter.Length - 1);
            }

            ofd.Filter = strFilter;
            ofd.Title = sTitle;

            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            if (String.IsNullOrEmpty(ofd.FileName))
            {
                return false;
            }

            sPath = ofd.FileName;

            return true;
        }

        /**
        * @summary
        *  A function to choose a path t save a file.
        * 
        * @param
        * String title for the SaveFileDialog
        *   
        * @param
        * String file type description for the filter (ex "Text files")
        * 
        * @param
        * Extension that the files are filtered on.
        * 
        * @param
        * The actual path to the file
        *   
        * @exception
        *   none
        */
        public static bool OpenSaveFile(
            string sTitle, 
            string sFilterDescription, 
            string sFilterExtension, 
            ref string sFilePath)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = string.Format("{0}|{1}", sFilterDescription, sFilterExtension);
            saveFileDialog.Title = sTitle;
            saveFileDialog.FileName = sFilePath;
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            sFilePath = saveFileDialog.FileName;
            return true;
        }
    }
}
