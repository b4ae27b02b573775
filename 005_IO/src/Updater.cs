/*
 * Checks an FTP server for a newer program version and runs the downloaded installer. Initialize
 * must be called first: it fetches a text file into m_sInfoReceived, which holds three
 * ';'-separated fields. IsNewerVersionAvailable compares the first field with the current version.
 * StartUpdate downloads the file named by the third field from the path in the second field into
 * the temp folder and starts it. Without a successful Initialize, both methods see one field and
 * return false.
 */
using System;
using Easy.General;
using Easy.IO;

namespace IO
{
    public class Updater
    {
        private FTP m_ftp = new FTP();
        private string m_sFileName = string.Empty;
        private string m_sInfoReceived = string.Empty;
        /// <summary>
        /// The host can be overridden by the UpdaterHost app setting.
        /// </summary>
        private string m_sHostNameUpdater = System.Configuration.ConfigurationManager.AppSettings["UpdaterHost"] ?? "ftp://192.168.3.260"; // PRODUCTION
        private string m_sPathUpdater = "Updater"; // PRODUCTION

        public Updater()
        {
        }

        public bool Initialize(string sFileName)
        {
            string sCompanyName, sProductVersion;
            Easy.IO.Info.GetCompanyInfo(out sCompanyName, out sProductVersion);

            m_sFileName = sFileName;
            m_ftp.Initialize(m_sHostNameUpdater, sCompanyName, sProductVersion);

            // On failure, m_sInfoReceived keeps whatever GetText left in it, and the later calls
            // rely on its format check.
            if (!m_ftp.GetText(m_sPathUpdater, m_sFileName, out m_sInfoReceived))
            {
                return(false);
            }

            return true;
        }

        public bool IsNewerVersionAvailable(string sCurrentVersion)
        {
            string[] sCurrentParts = sCurrentVersion.Split('.');
            string[] sParts = m_sInfoReceived.Split(';');
            string[] sReceivedParts;
            int nVersionPart, nVersionPartCurrent;
            
            if (sParts.Length != 3)
            {
                return (false);     // fail format
            }

            sReceivedParts = sParts[0].Split('.');

            for (int i = 0; i < sReceivedParts.Length; i++)
            {
                int.TryParse(sReceivedParts[i], out nVersionPart);

                if (i > sCurrentParts.Length - 1)    // se acabaron los campos de la version actual y la recibida todavía 
                {                                    // no es mayor --> no es mayor, salimos del bucle
                    break;
                }
                
                int.TryParse(sCurrentParts[i], out nVersionPartCurrent);

                if (nVersionPartCurrent > nVersionPart)
                {
                    break;      // La parte actual es mayo que la recibida y todavía no es menor
                                // --> no es mayor, salimos del bucle
                }
                
                if (nVersionPartCurrent != nVersionPart)         // si es mayor, salimos con true
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Returns 1 if sVersionOne is higher at the first differing part, -1 if it is lower, and 0
        /// otherwise. Only as many parts as sVersionTwo has are compared. Compare("2.1", "2.0.5")
        /// returns 1, while Compare("2", "2.5") returns 0 because sOne runs out first.
        /// </summary>
        public static int Compare(string sVersionOne, string sVersionTwo)
        {
            string[] sOne = sVersionOne.Split('.');
            string[] sTwo = sVersionTwo.Split('.');
            int nVal1, nVal2;

            for (int i = 0; i < sTwo.Length; i++)
            {
                int.TryParse(sTwo[i], out nVal1);
                if (i > sOne.Length - 1)
                {
                    return 0;
                }

                int.TryParse(sOne[i], out nVal2);

                if (nVal2 != nVal1)
                {
                    if (nVal2 > nVal1)
                        return 1;
                    else
                        return -1;
                }
            }

            return 0;
        }

        public bool StartUpdate()
        {
            string[] sParts = m_sInfoReceived.Split(';');
            int nRet = 0;

            if (sParts.Length != 3)
            {
                return (false);
            }

            // A file name containing any directory part is rejected, so the executable path built
            // below stays directly inside the temp folder.
            if (System.IO.Path.GetFileName(sParts[2]) != sParts[2])
            {
                return (false);     // the file must stay in the temporary folder
            }

            if (!m_ftp.Download(System.IO.Path.GetTempPath(), sParts[1], sParts[2]))
            {
                return (false);
            }

            string sExecutable = System.IO.Path.Combine(System.IO.Path.GetTempPath(), sParts[2]);

            // The exit value in nRet is not checked, so the method returns true once the download
            // has succeeded.
            Easy.General.General.StartProgram(sExecutable, string.Empty, false, out nRet);

            return (true);
        }
    }
}
