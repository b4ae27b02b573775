/*
 * Downloads files from one FTP host, either as text or into a local file. Initialize must run
 * first: it sets the host and credentials that GetRequest puts on every request. Both public calls
 * catch any exception and return false instead.
 */
using System;
using System.IO;
using System.Net;

namespace Easy.IO
{
    public class FTP
    {
        private string m_sHost = string.Empty;
        private NetworkCredential m_credential;

        public FTP()
        {
        }

        public void Initialize(string sHost, string sUserName, string sPassword)
        {
            m_sHost = sHost;
            m_credential = new NetworkCredential(sUserName, sPassword);
        }

        public bool GetText(string sFolder, string sFileName, out string sText)
        {
            // On failure the out text stays empty, never null.
            sText = string.Empty;
            try
            {
                using (WebResponse response = GetRequest(sFolder, sFileName).GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // Trim drops whitespace at both ends, including a final line break.
                    sText = reader.ReadToEnd().Trim();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool Download(string sLocalFolder, string sRemoteFolder, string sFileName)
        {
            try
            {
                using (WebResponse response = GetRequest(sRemoteFolder, sFileName).GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream file = File.Create(Path.Combine(sLocalFolder, sFileName)))
                {
                    stream.CopyTo(file);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private FtpWebRequest GetRequest(string sFolder, string sFileName)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(m_sHost.TrimEnd('/') + "/" + sFolder + "/" + sFileName);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = m_credential;
            // Passive mode and binary transfer are set on every request, so the file's bytes
            // arrive unchanged.
            request.UsePassive = true;
            request.UseBinary = true;
            return request;
        }
    }
}
