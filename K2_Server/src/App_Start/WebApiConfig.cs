using System.Web.Http;

namespace K2_Server
{
    public static class WebApiConfig
    {
        /// <summary>
        /// Registers the attribute routes; the application has no controllers and adds no route.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
        }
    }
}
