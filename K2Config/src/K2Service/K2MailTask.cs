/*
 * Builds one HTML MailMessage that callers fill with receivers and attachments, then send with
 * SendEmail through an SmtpClient set up from the program's mail settings. Attachments come as
 * bytes, as UTF-8 text, as the XML of a node, or downloaded from a URL. Download and send failures
 * go to the owning manager's ReportException instead of being thrown.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Xml;

namespace K2Service
{
    /// <summary>
    /// An HTML mail sent through the SMTP server of the program's system.net/mailSettings; its
    /// failures are reported through the owner.
    /// </summary>
    public class K2MailTask
    {
        #region Constructor: Public

        /// <summary>
        /// IsBodyHtml means Body is rendered as markup, so plain text in it must already be
        /// HTML-escaped by the caller.
        /// </summary>
        public K2MailTask(K2ServiceManager Owner, String Subject, String Body)
        {
            m_Owner = Owner;
            m_Mail.Subject = Subject;
            m_Mail.Body = Body;
            m_Mail.IsBodyHtml = true;
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Public

        /// <summary>
        /// Attaches the file at Url as Name; when it can't be downloaded, the mail goes without it.
        /// </summary>
        public void AddAttachmentFromURL(String Url, String Name)
        {
            try
            {
                using (WebClient xClient = new WebClient())
                {
                    // DownloadData holds the whole file in memory; on any failure nothing is
                    // attached and the error is reported with event ID 796, so the mail can still
                    // be sent.
                    AddAttachment(xClient.DownloadData(Url), Name);
                }
            }
            catch (Exception ex)
            {
                m_Owner.ReportException(ex, 796);
            }
        }

        /// <summary>
        /// Attaches the XML of Node as Name.xml.
        /// </summary>
        public void AddAttachment(XmlNode Node, String Name)
        {
            // A node with Name "data" becomes the attachment data.xml, holding OuterXml with the
            // node's own tags, encoded as UTF-8 by the string overload.
            AddAttachment(Node.OuterXml, Name + ".xml");
        }

        public void AddAttachment(String Content, String Name)
        {
            AddAttachment(Encoding.UTF8.GetBytes(Content), Name);
        }

        public void AddReceiversTo(String Receivers)
        {
            AddReceivers(m_Mail.To, Receivers);
        }

        public void AddReceiversCC(String Receivers)
        {
            AddReceivers(m_Mail.CC, Receivers);
        }

        public Boolean SendEmail()
        {
            try
            {
                using (SmtpClient xClient = new SmtpClient())
                {
                    // Send is synchronous and blocks until the server accepts the message or
                    // fails.
                    xClient.Send(m_Mail);
                }
                return true;
            }
            catch (Exception ex)
            {
                // A failure is reported with event ID 797 and returned as false, so callers must
                // check the result to know whether the mail left.
                m_Owner.ReportException(ex, 797);
                return false;
            }
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Private

        private void AddAttachment(byte[] Content, String Name)
        {
            // The attachment owns the MemoryStream that wraps Content, and Name becomes the
            // attachment's file name.
            m_Mail.Attachments.Add(new Attachment(new MemoryStream(Content), Name));
        }

        /// <summary>
        /// Receivers: addresses separated by ';' or ','.
        /// </summary>
        private static void AddReceivers(MailAddressCollection Addresses, String Receivers)
        {
            foreach (String sAddress in (Receivers ?? String.Empty).Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!String.IsNullOrWhiteSpace(sAddress))
                {
                    // MailAddressCollection.Add parses the trimmed text and throws FormatException
                    // on a malformed address, which reaches the caller unreported.
                    Addresses.Add(sAddress.Trim());
                }
            }
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Data: Private

        private K2ServiceManager m_Owner;
        private MailMessage m_Mail = new MailMessage();

        #endregion
    }
}
