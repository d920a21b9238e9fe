using System;
using System.Configuration;
using System.ServiceProcess;

namespace K2Config
{
    /// <summary>
    /// The service host of the background configuration check: its start creates the manager and
    /// starts its service timer and its local configuration timer, its stop stops both.
    /// </summary>
    public class K2ConfigService : ServiceBase
    {
        private K2ConfigManager m_K2Config;

        public K2ConfigService()
        {
            ServiceName = "K2Config";
        }

        protected override void OnStart(string[] args)
        {
            Boolean bVerbose;
            Boolean.TryParse(ConfigurationManager.AppSettings["LogVerbose"], out bVerbose);
            m_K2Config = new K2ConfigManager(ServiceName, bVerbose, null);
            m_K2Config.StartServiceTimer(true);
            m_K2Config.StartLocalConfigTimer();
        }

        protected override void OnStop()
        {
            m_K2Config.StopLocalConfigTimer();
            m_K2Config.StopServiceTimer(true);
        }

        public static void Main()
        {
            ServiceBase.Run(new K2ConfigService());
        }
    }
}
