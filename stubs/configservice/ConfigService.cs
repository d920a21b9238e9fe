// Stand-in for the vendor's config service, http://www.config-service.example/service.xml, which
// can't be had here. It serves <Config RemoteWS="..."/>, RemoteWS being the address of the local
// RemoteConfig.asmx (first argument) encrypted with the project's own EncryptConfigValue, so that
// K2ConfigManager's DecryptConfigValue reads it back. It listens at the prefix given as second
// argument; the start script maps www.config-service.example to 127.0.0.1 in /etc/hosts.
using System;
using System.Net;
using System.Text;
using System.Xml.Linq;
using K2Config;

class ConfigService
{
    static void Main(String[] args)
    {
        String sRemoteWS = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/RemoteConfig.asmx";
        String sPrefix = args.Length > 1 ? args[1] : "http://www.config-service.example:80/";
        K2ConfigManager xManager = new K2ConfigManager("ConfigService", false, null);
        byte[] aConfig = Encoding.UTF8.GetBytes(new XElement("Config", new XAttribute("RemoteWS", xManager.EncryptConfigValue(sRemoteWS))).ToString());
        HttpListener xListener = new HttpListener();
        xListener.Prefixes.Add(sPrefix);
        xListener.Start();
        Console.WriteLine("Config service stand-in at " + sPrefix + "service.xml, RemoteWS " + sRemoteWS);
        while (true)
        {
            HttpListenerContext xContext = xListener.GetContext();
            if (xContext.Request.Url.AbsolutePath == "/service.xml")
            {
                xContext.Response.ContentType = "text/xml; charset=utf-8";
                xContext.Response.OutputStream.Write(aConfig, 0, aConfig.Length);
            }
            else
            {
                xContext.Response.StatusCode = 404;
            }
            xContext.Response.Close();
        }
    }
}
