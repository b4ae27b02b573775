/*
 * Sends HTML e-mail whose src="..." references are attached as inline linked resources. SendHtml
 * splits the HTML into lines and has ProcessHtmlLinks rewrite each src attribute to a cid:
 * reference. It then builds an HTML alternate view carrying those resources and hands the message
 * to SendMail. SendMail configures an SmtpClient from EmailSettings, checks the recipients with
 * CheckForInvalidEmailAddresses and sends the message. Every failure comes back as false plus a
 * message naming the settings group to check.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Collections.Generic;
using System.IO;
using System.Net.Mime;
using System.Text;

namespace IO
{
    public class Email
    {
        /// <summary>
        /// Connection, sender, recipient and subject values for one message. The port is kept as
        /// text and is only parsed in SendMail.
        /// </summary>
        public struct EmailSettings
        {
            public string sSmtpHost;
            public string sSmtpPort;
            public string sUserName;
            public string sPassword;
            public string sEmailAddressFrom;
            public string sEmailAddressTo;
            public string sNameFrom;
            public string sSubject;
            public bool bEnableSSL;

            /// <summary>
            /// Copies every field of another settings value.
            /// </summary>
            public EmailSettings(EmailSettings es)
            {
                sSmtpHost = es.sSmtpHost;
                sSmtpPort = es.sSmtpPort;
                sUserName = es.sUserName;
                sPassword = es.sPassword; 
                sEmailAddressFrom = es.sEmailAddressFrom;
                sEmailAddressTo = es.sEmailAddressTo;
                sNameFrom = es.sNameFrom;
                sSubject = es.sSubject;
                bEnableSSL = es.bEnableSSL;
            }
        }

        public Email() {}

        public static bool SendHtml(EmailSettings es, string sHtml, out string sErrorMessage)
        {
            string[] sLines;
            AlternateView avHTML;
            List<LinkedResource> lsProcessedResources;
            MailMessage mm = new MailMessage();

            // The HTML is handled line by line because ProcessHtmlLinks scans each line
            // separately. The lines are joined again with "\n", so line breaks are kept.
            sLines = sHtml.Split('\n');                // split lines

            // The empty base path leaves each src value unchanged as the file path. Relative
            // sources therefore resolve against the process's working directory.
            ProcessHtmlLinks(string.Empty, ref sLines, out lsProcessedResources); // Mail.LinkedResource objects

            // The view is built from the rewritten HTML, so its cid: references match the
            // ContentIds of the resources added below.
            avHTML = AlternateView.CreateAlternateViewFromString(string.Join("\n", sLines), null, MediaTypeNames.Text.Html); // Create HTML alternate view

            mm.AlternateViews.Add(avHTML); // Set appropriate e-mail properties
            mm.Body = string.Empty;     // with a body, Mono sends the view with its linked resources too
            
            foreach (LinkedResource lres in lsProcessedResources)
            {
                avHTML.LinkedResources.Add(lres);   // Add linked resources to alternate view
            }

            // The message is disposed only after sending, because the linked resources must stay
            // readable until Send has read them.
            bool bSent = SendMail(es, mm, out sErrorMessage);
            mm.Dispose();   // closes the linked resources' image files
            return bSent;
        }

        /// <summary>
        /// Runs in three guarded stages: client setup, addresses, then sending. Each stage has its
        /// own error hint, and a failure returns before the later stages run.
        /// </summary>
        private static bool SendMail(EmailSettings s, MailMessage mm, out string sErrorMessage)
        {
            SmtpClient mc = new SmtpClient();
            int nPort;
            List<string> lsEmailAddresses, lsInvalidEmailAddresses;

            List<string> sEmailAddresses = new List<string>();

            sErrorMessage = string.Empty;

            try
            {
                mc.Credentials = new NetworkCredential(s.sUserName, s.sPassword);
                // A port that does not parse leaves nPort at 0. SmtpClient.Port rejects values
                // that are zero or less, so the catch below reports "Check the SMTP parameters.".
                int.TryParse(s.sSmtpPort, out nPort);
                mc.Port = nPort;
                mc.Host = s.sSmtpHost;
                mc.EnableSsl = s.bEnableSSL;
            }
            catch (Exception e)
            {
                sErrorMessage = e.Message;
                sErrorMessage += "\nCheck the SMTP parameters.";
                return (false);
            }

            try
            {
                mm.From = new MailAddress(s.sEmailAddressFrom, s.sNameFrom, Encoding.UTF8);

                // check the sender email addresses and received ones for invalid email address
                sEmailAddresses.Clear();
                sEmailAddresses.Add(s.sEmailAddressTo);

                // sEmailAddressTo may hold several addresses separated by ';', ',', ':' or spaces.
                // The split into single addresses happens in the checker.
                CheckForInvalidEmailAddresses(sEmailAddresses, out lsEmailAddresses, out lsInvalidEmailAddresses); // check for invalid email addresses

                // An empty recipient field gives no valid addresses. It fails here with an empty
                // invalid list, and a single bad address rejects the whole message.
                if (lsEmailAddresses.Count == 0 || lsInvalidEmailAddresses.Count > 0)
                {
                    sErrorMessage = "Invalid or missing addresses: " + string.Join(", ", lsInvalidEmailAddresses);
                    sErrorMessage += "\nCheck the Addresses parameters.";
                    return (false);
                }

                // Set email settings according to task
                foreach (string sEmailAddress in lsEmailAddresses)
                {
                    mm.To.Add(sEmailAddress);
                }
                mm.Subject = s.sSubject;
                // Asks the server for a delivery status notice only when delivery fails. Replies
                // go back to the sender address.
                mm.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                mm.ReplyTo = new MailAddress(s.sEmailAddressFrom);
            }
            catch (Exception e)
            {
                sErrorMessage = e.Message;
                sErrorMessage += "\nCheck the Addresses parameters.";
                return (false);
            }

            try
            {
                mc.Send(mm); // Send email
            }
            catch (Exception e)
            {
                sErrorMessage = e.Message;
                sErrorMessage += "\nMail could not be sent.";
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Each src="..." value found in sLines is replaced in place by src="cid:CidN", and a
        /// LinkedResource with ContentId CidN is created for the referenced file. N is the
        /// resource's position in lsProcessedResources, so the IDs are unique within one message.
        /// </summary>
        private static void ProcessHtmlLinks(string sWebURL, ref string[] sLines, out List<LinkedResource> lsProcessedResources)
        {
            lsProcessedResources = new List<LinkedResource>();

            int nPosStart, nPosEnd, nPosTemp1, nPosTemp2;
            bool bProcessed = false;
            string sMediaType = string.Empty;
            LinkedResource lres;
            string sSrc, sPath, sID, sLine;

            for (int i = 0; i < sLines.Length; i++)
            {
                nPosStart = -1;

                sLine = sLines[i];

                do
                {
                    nPosStart++;
                    // The search restarts one character after the previous match. This skips the
                    // src= that was just written at nPosStart, so a line with several images is
                    // rewritten in one pass.
                    nPosStart = sLine.IndexOf("src=", nPosStart, StringComparison.CurrentCultureIgnoreCase);

                    if (nPosStart != -1)    // src= was found in the current line
                    {
                        nPosTemp1 = sLine.IndexOf("\"", nPosStart, StringComparison.CurrentCultureIgnoreCase);
                        // The value is taken between the first two double quotes after src=.
                        // Searching from nPosTemp2 finds that same closing quote, so nPosEnd
                        // equals nPosTemp2.
                        nPosTemp2 = sLine.IndexOf("\"", nPosTemp1 + 1, StringComparison.CurrentCultureIgnoreCase);

                        nPosEnd = sLine.IndexOf("\"", nPosTemp2, StringComparison.CurrentCultureIgnoreCase);

                        // For the line <img src="a.jpg">, src= is at 5 and the quotes are at 9 and
                        // 15. sSrc = Substring(10, 5) = "a.jpg".
                        sSrc = sLine.Substring(nPosTemp1 + 1, nPosTemp2 - (nPosTemp1 + 1));

                        sPath = Path.Combine(sWebURL, sSrc);
                        sMediaType = MediaTypeNames.Application.Octet;   // for extensions not listed below

                        if (Path.GetExtension(sPath).Equals(".htm", StringComparison.CurrentCultureIgnoreCase))
                        {
                            sMediaType = MediaTypeNames.Text.Html;
                        }
                        else if (Path.GetExtension(sPath).Equals(".jpg", StringComparison.CurrentCultureIgnoreCase) || Path.GetExtension(sPath).Equals(".jpeg", StringComparison.CurrentCultureIgnoreCase))
                        {
                            sMediaType = MediaTypeNames.Image.Jpeg;
                        }
                        else if (Path.GetExtension(sPath).Equals(".tif", StringComparison.CurrentCultureIgnoreCase))
                        {
                            sMediaType = MediaTypeNames.Image.Tiff;
                        }
                        else if (Path.GetExtension(sPath).Equals(".gif", StringComparison.CurrentCultureIgnoreCase))
                        {
                            sMediaType = MediaTypeNames.Image.Gif;
                        }

                        // The media type comes from the extension, and any extension not matched
                        // above is sent as application/octet-stream. The LinkedResource is built
                        // from the file path, so the file has to exist.
                        lres = new LinkedResource(sPath, sMediaType);

                        // compose the unique Content-ID
                        sID = String.Format("Cid{0}", lsProcessedResources.Count);

                        lres.ContentId = sID;

                        lsProcessedResources.Add(lres);

                        // This removes src="..." through its closing quote, which in the example
                        // is Remove(5, 11). It then inserts the cid reference at the same
                        // position.
                        sLine = sLine.Remove(nPosStart, nPosEnd + 1 - nPosStart);
                        sLine = sLine.Insert(nPosStart, String.Format("src=\"cid:{0}\"", sID));

                        bProcessed = true;
                    }
                }
                while (nPosStart != -1);

                // The line is written back only when a replacement has been made.
                if (bProcessed)
                {
                    sLines[i] = sLine;
                }
            }
        }

        public static void SendTextMail()
        {
            MailMessage mm = new MailMessage();
            mm.To.Add("sender@mail.example");
            mm.From = new MailAddress("sender@mail.example");
            mm.Subject = "Hola";
            mm.Body = "Has recibido un email de asdasdasd";

            SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587);

            smtp.Credentials = new NetworkCredential("sender@mail.example", "PASSWORD_PLACEHOLDER");
            smtp.EnableSsl = true;
            smtp.Send(mm);
        }

        public static bool CheckForInvalidEmailAddresses(List<string> lsEmailAddresses,
                                                         out List<string> lsValidAddresses, out List<string> lsInvalidAddresses)
        {
            string[] sTemp;
            MailMessage mm = new MailMessage();
            lsValidAddresses = new List<string>();
            lsInvalidAddresses = new List<string>();

            foreach (string sEmailAddress in lsEmailAddresses)
            {
                // Empty entries are ignored, not reported as invalid.
                if (sEmailAddress == string.Empty) continue;    // do not test empty string

                sTemp = sEmailAddress.Split(";,: ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string sEmail in sTemp)
                {
                    try
                    {
                        mm.To.Add(sEmail);

                        lsValidAddresses.Add(sEmail);
                    }
                    catch (System.FormatException)
                    {
                        lsInvalidAddresses.Add(sEmail);
                    }
                }
            }
            return lsInvalidAddresses.Count == 0;
        }

    }
}
