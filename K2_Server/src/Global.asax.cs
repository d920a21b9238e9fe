/*
 * Registers the Web API configuration once, when the ASP.NET application starts up.
 */
using System.Web;
using System.Web.Http;
using System.Web.Security;
using System.Web.SessionState;

namespace K2_Server
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
