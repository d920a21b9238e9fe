/*
 * Exposes SOAP web methods to issue a token and to get, update or verify a configuration. Each
 * method builds a K2WebConfigManager from the current HTTP request, forwards the caller's request
 * string and token, and returns the XML response the manager fills. A static token cache is passed
 * by reference to every manager call, so token state outlives single calls.
 */
using K2Config;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Xml;

namespace K2_Server
{
    [WebService(Namespace = "http://www.remote-settings.example/M4GOConfigurations/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class RemoteConfig : System.Web.Services.WebService
    {
        /// <summary>
        /// Static, so one OrderedDictionary is shared by every RemoteConfig instance and request in
        /// the application domain. Passing it by ref lets the manager replace it as well as read
        /// it.
        /// </summary>
        static OrderedDictionary m_cacheTokens = new OrderedDictionary();

        K2WebConfigManager m_K2Config;

        /// <summary>
        /// Drops any earlier manager, then builds one from the runtime type's namespace, the
        /// LogVerbose setting and the request. The constructor also outputs the response document.
        /// </summary>
        protected void InitManager(HttpRequest Request, out XmlDocument xmlResponse)
        {
            FinalizeManager();
            m_K2Config = new K2WebConfigManager(GetType().Namespace, Properties.Settings.Default.LogVerbose, Request, out xmlResponse);
        }

        protected void FinalizeManager()
        {
            m_K2Config  = null;
        }

        [WebMethod]
        public XmlDocument GetToken(string Request)
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            // Skips the manager call when construction gave no manager or no response, returning
            // that response as is.
            if (m_K2Config != null && xmlResponse != null)
            {
                // Only the request string is forwarded here; the configuration methods below also
                // forward a token.
                m_K2Config.GetToken(ref xmlResponse, Request, ref m_cacheTokens);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public XmlDocument GetConfiguration(string Request, string Token)
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null && xmlResponse != null)
            {
                m_K2Config.GetConfiguration(ref xmlResponse, Request, Token, ref m_cacheTokens);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public XmlDocument UpdateConfiguration(string Request, string Token)
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null && xmlResponse != null)
            {
                m_K2Config.UpdateConfiguration(ref xmlResponse, Request, Token, ref m_cacheTokens);
            }
            FinalizeManager();
            return xmlResponse;
        }

        [WebMethod]
        public XmlDocument VerifyConfiguration(string Request, string Token)
        {
            XmlDocument xmlResponse;
            InitManager(Context.Request, out xmlResponse);
            if (m_K2Config != null && xmlResponse != null)
            {
                m_K2Config.VerifyConfiguration(ref xmlResponse, Request, Token, ref m_cacheTokens);
            }
            FinalizeManager();
            return xmlResponse;
        }
    }
}
