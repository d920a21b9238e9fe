using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace K2Service
{
    /// <summary>
    /// Base of the configuration managers: the service timer, the application settings and check
    /// requests of a .config file, the reporting to the event log and to the web log of the
    /// response, and the ciphers. Request is the HTTP request being served, null for the
    /// service's own calls.
    /// </summary>
    public abstract class K2ServiceManager
    {
        #region Constructor: Public

        public K2ServiceManager(String Name, Boolean Verbose, HttpRequest Request)
        {
            m_Name = Name;
            m_Verbose = Verbose;
            m_Request = Request;
            m_WebLog.AppendChild(m_WebLog.CreateElement("WebLog"));
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Properties: Public / Protected

        /// <summary>
        /// Folder of the web service that the manager serves.
        /// </summary>
        public abstract String WSFolder { get; }

        /// <summary>
        /// Event log source of the reports; empty: no event log entry is written.
        /// </summary>
        public abstract String LogSource { get; }

        /// <summary>
        /// Event log that LogSource writes to.
        /// </summary>
        public virtual String Log { get { return "Application"; } }

        /// <summary>
        /// Address of the caller; empty without a request.
        /// </summary>
        public String RequestAddress
        {
            get { return m_Request == null ? String.Empty : m_Request.UserHostAddress ?? String.Empty; }
        }

        protected Boolean Verbose { get { return m_Verbose; } }

        /// <summary>
        /// True while a tick of the service timer runs.
        /// </summary>
        protected Boolean OnServiceTick { get { return m_bOnServiceTick; } }

        protected abstract String FirstTimerSetting { get; }
        protected abstract String FirstTimerDefault { get; }
        protected abstract String NormalTimerSetting { get; }
        protected abstract String NormalTimerDefault { get; }
        protected abstract String RecoverTimerSetting { get; }
        protected abstract String RecoverTimerDefault { get; }
        protected abstract Boolean IsRecovering { get; }

        /// <summary>
        /// Message reported at each tick of the service timer.
        /// </summary>
        protected abstract String TimerTick { get; }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Service

        protected abstract Boolean ServiceIsWorking(ref StringBuilder AuxInfo);

        protected abstract Boolean ServiceIsWaiting();

        /// <summary>
        /// The work of a tick of the service timer.
        /// </summary>
        protected abstract void ExecuteService();

        /// <summary>
        /// True when the tick must skip ExecuteService; Warning is then reported with LogWarning.
        /// </summary>
        protected abstract Boolean AutoPauseServiceOnExecute(out String Warning, out int LogWarning);

        /// <summary>
        /// Brings sOldConfig, the configuration in use, up to the release of sNewConfig.
        /// </summary>
        protected abstract Boolean UpgradeConfigFile(String sNewConfig, String sOldConfig);

        /// <summary>
        /// Starts the service timer. FirstStart is the start of the service: the configuration in
        /// use is upgraded to the release's configuration shipped beside the program, when there
        /// is one, and the first wait is the first timer's; otherwise the timer resumes with the
        /// recover or the normal wait.
        /// </summary>
        public void StartServiceTimer(Boolean FirstStart)
        {
            if (m_ServiceTimer == null)
            {
                m_ServiceTimer = new K2Timer();
                m_ServiceTimer.AutoReset = false;
                m_ServiceTimer.Elapsed += ServiceTimer_Tick;
            }
            if (FirstStart)
            {
                String sNewConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_ReleaseConfig);
                if (File.Exists(sNewConfig))
                {
                    UpgradeConfigFile(sNewConfig, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                }
            }
            m_ServiceTimer.Interval = ServiceTimerSeconds(FirstStart) * 1000;
            m_ServiceTimer.Start();
        }

        /// <summary>
        /// Stops the service timer and returns whether it was running; Report writes the stop to
        /// the log.
        /// </summary>
        public Boolean StopServiceTimer(Boolean Report)
        {
            Boolean WasRunning = false;
            if (m_ServiceTimer != null)
            {
                WasRunning = m_ServiceTimer.Enabled;
                m_ServiceTimer.Stop();
            }
            if (Report)
            {
                ReportInformation("Service timer stopped", 2, false);
            }
            return WasRunning;
        }

        /// <summary>
        /// Seconds of the next wait: the first timer's at the start, else the recover timer's while
        /// recovering, else the normal timer's. Each comes from the application setting that its
        /// ...TimerSetting names, else from its ...TimerDefault.
        /// </summary>
        protected Double ServiceTimerSeconds(Boolean FirstStart)
        {
            String sSeconds;
            if (FirstStart)
            {
                sSeconds = TimerSetting(FirstTimerSetting, FirstTimerDefault);
            }
            else if (IsRecovering)
            {
                sSeconds = TimerSetting(RecoverTimerSetting, RecoverTimerDefault);
            }
            else
            {
                sSeconds = TimerSetting(NormalTimerSetting, NormalTimerDefault);
            }
            return Double.Parse(sSeconds, NumberFormatInfo.InvariantInfo);
        }

        private String TimerSetting(String Setting, String Default)
        {
            return String.IsNullOrWhiteSpace(Setting) ? Default : GetApplicationSetting(Setting, false, Default, null);
        }

        private void ServiceTimer_Tick(object sender, EventArgs e)
        {
            m_bOnServiceTick = true;
            try
            {
                ReportInformation(TimerTick, 1, false);
                String sWarning;
                int iLogWarning;
                if (AutoPauseServiceOnExecute(out sWarning, out iLogWarning))
                {
                    ReportWarning(sWarning, iLogWarning);
                }
                else
                {
                    ExecuteService();
                }
            }
            finally
            {
                m_bOnServiceTick = false;
            }
            StartServiceTimer(false);
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Application settings

        /// <summary>
        /// The appSettings value Name of sUseConfigFile, or of the running program's configuration
        /// when it is null; Default when there is none. Encrypted: the value is stored encrypted.
        /// </summary>
        public String GetApplicationSetting(String Name, Boolean Encrypted, String Default, String sUseConfigFile)
        {
            XmlElement xSetting = (XmlElement)LoadConfigFile(sUseConfigFile).SelectSingleNode(AppSettingPath(Name));
            if (xSetting == null || !xSetting.HasAttribute("value"))
            {
                return Default;
            }
            return Encrypted ? DecryptConfigValue(xSetting.GetAttribute("value")) : xSetting.GetAttribute("value");
        }

        public void SetApplicationSetting(String Name, String Value, Boolean Encrypted, String sUseConfigFile)
        {
            XmlDocument xConfig = LoadConfigFile(sUseConfigFile);
            XmlElement xSetting = (XmlElement)xConfig.SelectSingleNode(AppSettingPath(Name));
            if (xSetting == null)
            {
                xSetting = xConfig.CreateElement("add");
                xSetting.SetAttribute("key", Name);
                GetSection(xConfig, "appSettings").AppendChild(xSetting);
            }
            xSetting.SetAttribute("value", Encrypted ? EncryptConfigValue(Value) : Value);
            xConfig.Save(ConfigFilePath(sUseConfigFile));
        }

        public void RemoveApplicationSetting(String Name, String sUseConfigFile)
        {
            XmlDocument xConfig = LoadConfigFile(sUseConfigFile);
            XmlNode xSetting = xConfig.SelectSingleNode(AppSettingPath(Name));
            if (xSetting != null)
            {
                xSetting.ParentNode.RemoveChild(xSetting);
                xConfig.Save(ConfigFilePath(sUseConfigFile));
            }
        }

        private static String AppSettingPath(String Name)
        {
            return "/configuration/appSettings/add[@key='" + Name + "']";
        }

        private static String ConfigFilePath(String sUseConfigFile)
        {
            return sUseConfigFile ?? AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        }

        private static XmlDocument LoadConfigFile(String sUseConfigFile)
        {
            XmlDocument xConfig = new XmlDocument();
            xConfig.PreserveWhitespace = true;
            xConfig.Load(ConfigFilePath(sUseConfigFile));
            return xConfig;
        }

        /// <summary>
        /// The section Name of the configuration, added when it is missing.
        /// </summary>
        private static XmlElement GetSection(XmlDocument xConfig, String Name)
        {
            XmlElement xSection = (XmlElement)xConfig.DocumentElement.SelectSingleNode(Name);
            if (xSection == null)
            {
                xSection = xConfig.CreateElement(Name);
                xConfig.DocumentElement.AppendChild(xSection);
            }
            return xSection;
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Check requests

        /// <summary>
        /// The check requests of ConfigFile (the running program's configuration when it is null)
        /// named Name, or all of them when Name is null.
        /// </summary>
        public K2CheckRequest[] GetCheckRequests(String Name, String ConfigFile)
        {
            List<K2CheckRequest> lCheckRequests = new List<K2CheckRequest>();
            foreach (XmlElement xEntry in LoadConfigFile(ConfigFile).SelectNodes("/configuration/" + m_CheckRequestsSection + "/add"))
            {
                if (Name == null || String.Compare(xEntry.GetAttribute("name"), Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    lCheckRequests.Add(new K2CheckRequest(xEntry));
                }
            }
            return lCheckRequests.ToArray();
        }

        /// <summary>
        /// CheckRequests followed by the entries of NewCheckRequests whose name it lacks.
        /// </summary>
        public K2CheckRequest[] MergeCheckRequest(K2CheckRequest[] CheckRequests, K2CheckRequest[] NewCheckRequests)
        {
            List<K2CheckRequest> lMerged = new List<K2CheckRequest>(CheckRequests ?? new K2CheckRequest[0]);
            foreach (K2CheckRequest xNew in NewCheckRequests ?? new K2CheckRequest[0])
            {
                if (!lMerged.Exists(x => String.Compare(x.Name, xNew.Name, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    lMerged.Add(xNew);
                }
            }
            return lMerged.ToArray();
        }

        public K2CheckRequest[] DeleteCheckRequest(K2CheckRequest[] CheckRequests, String Name)
        {
            List<K2CheckRequest> lKept = new List<K2CheckRequest>(CheckRequests ?? new K2CheckRequest[0]);
            lKept.RemoveAll(x => String.Compare(x.Name, Name, StringComparison.OrdinalIgnoreCase) == 0);
            return lKept.ToArray();
        }

        /// <summary>
        /// Writes CheckRequests as the check-request list of ConfigFile, declaring the section when
        /// the file has none.
        /// </summary>
        public void SetCheckRequests(K2CheckRequest[] CheckRequests, String ConfigFile)
        {
            XmlDocument xConfig = LoadConfigFile(ConfigFile);
            XmlElement xSection = (XmlElement)xConfig.DocumentElement.SelectSingleNode(m_CheckRequestsSection);
            if (xSection == null)
            {
                XmlElement xSections = (XmlElement)xConfig.DocumentElement.SelectSingleNode("configSections");
                if (xSections == null)
                {
                    xSections = xConfig.CreateElement("configSections");
                    xConfig.DocumentElement.PrependChild(xSections);
                }
                XmlElement xDeclaration = xConfig.CreateElement("section");
                xDeclaration.SetAttribute("name", m_CheckRequestsSection);
                xDeclaration.SetAttribute("type", typeof(System.Configuration.IgnoreSectionHandler).AssemblyQualifiedName);
                xSections.AppendChild(xDeclaration);
                xSection = GetSection(xConfig, m_CheckRequestsSection);
            }
            xSection.RemoveAll();
            foreach (K2CheckRequest xCheckRequest in CheckRequests ?? new K2CheckRequest[0])
            {
                xSection.AppendChild(xConfig.ImportNode(xCheckRequest.Entry, true));
            }
            xConfig.Save(ConfigFilePath(ConfigFile));
        }

        /// <summary>
        /// True when the running program's configuration lists the check request
        /// &lt;name&gt;.&lt;service&gt;.&lt;method&gt; of the web method being served, or when there is no
        /// HTTP request; a refusal is reported when ReportRefusal.
        /// </summary>
        protected Boolean IsRequestAllowed(Boolean ReportRefusal)
        {
            if (m_Request == null)
            {
                return true;
            }
            // Path: /<service>.asmx/<method> for HTTP GET and POST, /<service>.asmx for SOAP, whose
            // SOAPAction header ends with the method.
            String sPath = m_Request.Path;
            int iService = sPath.LastIndexOf(".asmx", StringComparison.OrdinalIgnoreCase);
            String sMethod = iService < 0 ? String.Empty : sPath.Substring(iService + 5).Trim('/');
            if (sMethod.Length == 0)
            {
                sMethod = (m_Request.Headers["SOAPAction"] ?? String.Empty).Trim('"');
                sMethod = sMethod.Substring(sMethod.LastIndexOf('/') + 1);
            }
            String sRequest = (m_Name + "." + Path.GetFileName(iService < 0 ? sPath : sPath.Substring(0, iService)) + "." + sMethod).ToLower();
            if (GetCheckRequests(sRequest, null).Length > 0)
            {
                return true;
            }
            if (ReportRefusal)
            {
                ReportError("Request not allowed: " + sRequest, 776);
            }
            return false;
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Reporting

        /// <summary>
        /// Writes Message to the event log; OnlyVerbose: only when the manager is verbose.
        /// </summary>
        protected internal void ReportInformation(String Message, int EventID, Boolean OnlyVerbose)
        {
            if (!OnlyVerbose || m_Verbose)
            {
                WriteEventLog(Message, EventLogEntryType.Information, EventID);
            }
        }

        protected internal void ReportWarning(String Message, int EventID)
        {
            WriteEventLog(Message, EventLogEntryType.Warning, EventID);
            AddToWebLog("Warning", Message, EventID);
        }

        protected internal void ReportError(String Message, int EventID)
        {
            WriteEventLog(Message, EventLogEntryType.Error, EventID);
            AddToWebLog("Error", Message, EventID);
        }

        protected internal void ReportException(Exception ex, int EventID)
        {
            WriteEventLog(ex.ToString(), EventLogEntryType.Error, EventID);
            AddToWebLog("Error", ex.GetType().Name + ": " + ex.Message, EventID);
        }

        protected internal void ReportTaskNotCompleted(Task oTask, String TaskName, int EventID)
        {
            ReportError(TaskName + " not completed: " + oTask.Status, EventID);
        }

        /// <summary>
        /// Appends the errors and warnings reported for the request to the response's root element,
        /// as elements with attributes only: the root's text stays the response's payload.
        /// </summary>
        protected void AddWebLogToXml(ref XmlDocument xmlResponse)
        {
            if (xmlResponse == null || xmlResponse.DocumentElement == null) return;
            lock (m_WebLog)
            {
                foreach (XmlNode xEntry in m_WebLog.DocumentElement.ChildNodes)
                {
                    xmlResponse.DocumentElement.AppendChild(xmlResponse.ImportNode(xEntry, true));
                }
            }
        }

        private void AddToWebLog(String Type, String Message, int EventID)
        {
            if (m_Request == null) return;
            // A mail task may report while the response takes the web log.
            lock (m_WebLog)
            {
                XmlElement xEntry = m_WebLog.CreateElement(Type);
                xEntry.SetAttribute("code", EventID.ToString(NumberFormatInfo.InvariantInfo));
                xEntry.SetAttribute("message", Message);
                m_WebLog.DocumentElement.AppendChild(xEntry);
            }
        }

        private void WriteEventLog(String Message, EventLogEntryType Type, int EventID)
        {
            if (String.IsNullOrWhiteSpace(LogSource)) return;
            if (!EventLog.SourceExists(LogSource))
            {
                EventLog.CreateEventSource(LogSource, Log);
            }
            EventLog.WriteEntry(LogSource, Message, Type, EventID);
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Ciphers

        public String Encrypt(String Text, String Key)
        {
            return Crypt.EncryptString(Text, Key);
        }

        public String Decrypt(String Text, String Key)
        {
            return Crypt.DecryptString(Text, Key);
        }

        /// <summary>
        /// The XML that Element's text holds encrypted with Key; null when it doesn't decrypt.
        /// </summary>
        public XElement DecryptElement(XElement Element, String Key)
        {
            try
            {
                return XElement.Parse(Decrypt(Element.Value, Key));
            }
            catch (Exception ex)
            {
                ReportException(ex, 795);
                return null;
            }
        }

        public String EncryptConfigValue(String Value)
        {
            return Crypt.EncryptString(Value, m_ConfigPassphrase);
        }

        public String DecryptConfigValue(String Value)
        {
            return Crypt.DecryptString(Value, m_ConfigPassphrase);
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Database

        /// <summary>
        /// A new connection to the EB configuration database (M4GOCompanyConnectionString), opened
        /// when Open.
        /// </summary>
        protected SqlConnection NewSQLConnection(Boolean Open)
        {
            SqlConnection SQLConn = new SqlConnection(K2Config.Properties.Settings.Default.M4GOCompanyConnectionString);
            if (Open)
            {
                SQLConn.Open();
            }
            return SQLConn;
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Data: Protected / Private

        protected String m_Name;
        private Boolean m_Verbose;
        private HttpRequest m_Request;
        private K2Timer m_ServiceTimer;
        private Boolean m_bOnServiceTick;
        private XmlDocument m_WebLog = new XmlDocument();

        /// <summary>
        /// The release's configuration, shipped beside the program.
        /// </summary>
        private const String m_ReleaseConfig = "Release.config";
        private const String m_CheckRequestsSection = "K2CheckRequests";
        private const String m_ConfigPassphrase = "K2Service.ConfigValue";

        #endregion
    }
}
