/*
 * Exposes SOAP web methods that each build a K2WebConfigManager from the current HTTP request, let
 * it fill an XML response, then drop it. InitManager must run before any manager call. Its
 * constructor supplies the response document that most methods return. IsValidEscapeToken instead
 * returns the manager's bool.
 */
using K2Config;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Xml;

namespace K2_Server
{
    [WebService(Namespace = "http://www.vendor.example/ResourceKit")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class LocalConfig : System.Web.Services.WebService
    {
        /// <summary>
        /// Holds the manager for the current web method; InitManager sets it and FinalizeManager
        /// clears it.
        /// </summary>
        K2WebConfigManager m_K2Config;

        /// <summary>
        /// Clears any earlier manager, then builds one from the runtime type's namespace, the
        /// LogVerbose setting (default False) and the request, which also yields the response
        /// document.
        /// </summary>
        protected void InitManager(HttpRequest Request, out XmlDocument xmlResponse)
        {
            FinalizeManager();
            m_K2Config = new K2WebConfigManager(GetType().Namespace, Properties.Settings.Default.LogVerbose, Request, out xmlResponse);
        }

        protected void FinalizeManager()
        {
            m_K2Config = null;
        }

        [WebMethod]
        public XmlDocument GetHost()
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            // Both a manager and a response are required; otherwise the constructor's response,
            // possibly null, is returned unchanged.
            if (m_K2Config != null && xmlResponse != null)
            {
                m_K2Config.GetHost(ref xmlResponse);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public XmlDocument GetUserInfo()
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null && xmlResponse != null)
            {
                // Passes no application and a false flag, where GetModules passes the caller's
                // application name.
                m_K2Config.GetConfig(ref xmlResponse, null, false);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public XmlDocument GetModules(string Application)
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null && xmlResponse != null)
            {
                // The flag is false only for ResKit2C, ignoring case under the current culture.
                // For example, "reskit2c" gives false, while "Other" gives true, and so does null,
                // because String.Compare ranks null below any string.
                m_K2Config.GetConfig(ref xmlResponse, Application, String.Compare(Application, "ResKit2C", StringComparison.CurrentCultureIgnoreCase) != 0);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public XmlDocument GetWSConfiguration()
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null && xmlResponse != null)
            {
                m_K2Config.GetWSConfiguration(ref xmlResponse);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public XmlDocument EnumUsers()
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null)
            {
                m_K2Config.EnumUsers(ref xmlResponse);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public bool IsValidEscapeToken(string ConfigurationID, string HostID, string ClientToken, DateTime EscapeTo, string ServerToken)
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null)
            {
                // Returns the manager's answer directly; false is returned only when no manager
                // was built.
                return m_K2Config.IsValidEscapeToken(ConfigurationID, HostID, ClientToken, EscapeTo, ServerToken);
            }
            FinalizeManager();
            return false;
        }
    }
}
