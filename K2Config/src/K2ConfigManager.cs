/*
 * Checks local XML configuration files against an embedded hash and sends a summary of each one
 * (user data, module serials, network addresses, company database) to a remote SOAP service, then
 * rewrites or deletes the file according to the reply. The same class serves the other end of that
 * exchange: GetToken caches a token for each caller address, and GetConfiguration,
 * UpdateConfiguration and VerifyConfiguration decrypt requests with it, match serials against SQL
 * Server tables and merge or write stored data. DoCheckConfiguration and RunLocalConfigCheck set
 * m_bRecovering, which widens the next ExecuteService scan. The encrypted calls fail unless
 * GetToken ran first from the same address.
 */
using System;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using K2Service;

namespace K2Config
{
    /// <summary>
    /// Timers, settings access, logging, web logging and the Encrypt, Decrypt and
    /// EncryptConfigValue helpers come from K2ServiceManager. The overrides below set the timer
    /// defaults and plug ExecuteService into the base loop. The public methods are called once per
    /// web request, with the response document passed by reference.
    /// </summary>
    public class K2ConfigManager : K2ServiceManager
    {

        #region Local variables

        /// <summary>
        /// When true, the next ExecuteService run re-checks every hashed configuration file, not
        /// only the expired or unverified ones. DoCheckConfiguration sets it after an offline or
        /// disabled result, and RunLocalConfigCheck sets it when UserInfo.config changes.
        /// ExecuteService clears it right after reading it, and the base class sees it through
        /// IsRecovering.
        /// </summary>
        private bool m_bRecovering;
        /// <summary>
        /// Created by the first StartLocalConfigTimer call and kept afterwards. Its tick handler
        /// stops it and restarts it only while the Windows service is running, so ticks never
        /// overlap.
        /// </summary>
        private K2Timer m_LocalConfigTimer;
        /// <summary>
        /// Last write time of UserInfo.config seen by RunLocalConfigCheck. It stays null until the
        /// first read, so the first check inside the time window always counts as a change.
        /// </summary>
        private DateTime? m_LocalConfigTime;
        /// <summary>
        /// Element names from UserInfo.config that GetConfig leaves out of the Info list. GetConfig
        /// compares them against the upper-cased element name, so any new entry must be written in
        /// upper case to match.
        /// </summary>
        private StringCollection m_UserInfoIgnored = new StringCollection {
                                                                "ACTIVITYCODE",
                                                                "USERIDINFOS",
                                                                "INTERNALAGREEMENT",
                                                                "EXTENSIVEAGREEMENT",
                                                                "USERSLISTAGREEMENT",
                                                                "PRODUCTHASHCODE",
                                                                "ISPUBLICCOMPANY"
                                                            };
        /// <summary>
        /// Folder scanned for Configuration.xml files. GetConfigurations computes it once from the
        /// base directory and reuses it for the life of the object.
        /// </summary>
        private string m_CustomCompaniesFolder = string.Empty;
        /// <summary>
        /// Folder that holds UserInfo.config and the per-application licensed config files.
        /// SetAppDataFolder fills it once.
        /// </summary>
        private string m_AppDataFolder = string.Empty;
        /// <summary>
        /// Address of the remote configuration SOAP endpoint. It stays empty until
        /// SOAP_GetK2ServerRemoteConfig reads it from the downloaded descriptor, and after one
        /// successful read it is never refreshed.
        /// </summary>
        private string m_RemoteWS = string.Empty;

        #endregion

        #region Inherit

        /// <summary>
        /// Passes everything to the base. No local setup is needed because every field either has
        /// an initialiser or is filled lazily.
        /// </summary>
        public K2ConfigManager(string Name, bool Verbose, HttpRequest Request)
            : base(Name, Verbose, Request)
        {
        }

        /// <summary>
        /// Public, static and writable, so every instance shares it and any caller can change it;
        /// LogSource returns it.
        /// </summary>
        public static string m_LogSource = "Resource Kit config service";

        public override string WSFolder
        {
            get { return ""; }
        }

        /// <summary>
        /// Reports healthy every time and leaves AuxInfo untouched, so this check never marks the
        /// service as failing.
        /// </summary>
        protected override bool ServiceIsWorking(ref StringBuilder AuxInfo)
        {
            return true;
        }

        protected override bool ServiceIsWaiting()
        {
            return true;
        }

        /// <summary>
        /// The three timer setting names are empty, so these timers have no configurable entry and
        /// only the matching default values given here apply.
        /// </summary>
        protected override string FirstTimerSetting
        {
            get { return ""; }
        }

        protected override string FirstTimerDefault
        {
            get { return "30"; }
        }

        protected override string NormalTimerSetting
        {
            get { return ""; }
        }

        protected override string NormalTimerDefault
        {
            // Each read gives a fresh random value. Next(30, 91) returns a whole number from 30 to
            // 90, which is multiplied by 60, so the result runs from "1800" to "5400". Example:
            // Next returns 45, giving "2700". Two reads in a row can therefore give different
            // intervals.
            get { return (new Random().Next(30, 91) * 60).ToString(); }
        }

        protected override string RecoverTimerSetting
        {
            get { return ""; }
        }

        protected override string RecoverTimerDefault
        {
            get { return "30"; }
        }

        /// <summary>
        /// The base reads this; it mirrors m_bRecovering, which ExecuteService clears at the start
        /// of each pass.
        /// </summary>
        protected override bool IsRecovering
        {
            get { return m_bRecovering; }
        }

        protected override string TimerTick
        {
            get { return Properties.Resources.configTick; }
        }

        public override string LogSource
        {
            get { return m_LogSource; }
        }

        /// <summary>
        /// One pass of the client-side check. It lists the files due for checking and turns each
        /// into a summary document. It then encrypts the summary with a freshly fetched token and
        /// hands it to DoCheckConfiguration, which calls the remote service and updates the file.
        /// </summary>
        protected override void ExecuteService()
        {
            try
            {
                // The recovery flag widens this scan to every hashed file. It is cleared before
                // any file is processed, so a failure later in the pass does not keep it set
                // unless DoCheckConfiguration sets it again.
                string[] aConfigurations = GetConfigurations(m_bRecovering);
                m_bRecovering = false;
                if (aConfigurations != null)
                {
                    foreach (string ConfigurationFile in aConfigurations)
                    {
                        // Null when the file lacks Code, Host or Company, or one of their Value
                        // attributes. Such files are skipped, with only a verbose log entry.
                        XmlDocument XmlCfg = GetConfigurationToBeChecked(ConfigurationFile);
                        if (XmlCfg != null)
                        {
                            StringBuilder sbMessage = new StringBuilder(200);
                            sbMessage.AppendFormat(Properties.Resources.cfgToBeChecked, ConfigurationFile);
                            ReportInformation(sbMessage.ToString(), 265, true);
                            // A new token is fetched for each file with an empty request string.
                            // When no token comes back, XmlRequest stays empty, and
                            // DoCheckConfiguration then skips the remote call and treats the check
                            // as offline.
                            String XmlToken = SOAP_GetToken("");
                            String XmlRequest = string.Empty;
                            if (!String.IsNullOrWhiteSpace(XmlToken))
                            {
                                // Dashes are stripped from the token to form the key.
                                // DoCheckConfiguration, DecryptRequest and EncryptNode apply the
                                // same Replace, so both ends derive the same key from one token
                                // string.
                                XmlRequest = Encrypt(XmlCfg.DocumentElement.OuterXml, XmlToken.Replace("-", ""));
                            }
                            // Passing true for bSetRecovery lets an offline or disabled result
                            // schedule a full rescan on the next pass.
                            DoCheckConfiguration(XmlRequest, XmlToken, ConfigurationFile, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass, so files after the one that failed wait for
                // the next timer tick.
                ReportException(ex, 792);
            }
        }

        /// <summary>
        /// Never asks the base to pause the service around ExecuteService. The out values are set
        /// only because the signature requires them.
        /// </summary>
        protected override bool AutoPauseServiceOnExecute(out string Warning, out int LogWarning)
        {
            Warning = "";
            LogWarning = 0;
            return false;
        }

        #endregion

        #region Local configuration file management

        /// <summary>
        /// For each SalesModule with a non-blank name, adds one entry per non-blank Serial, keyed
        /// by the serial with the module name as value. Modules is shared across several calls, and
        /// OrderedDictionary.Add throws ArgumentException on an existing key. A serial listed
        /// twice, in one file or across files, therefore makes GetConfigurationToBeChecked throw.
        /// </summary>
        private void AddModules(ref OrderedDictionary Modules, XmlDocument XmlProd)
        {
            foreach (XmlNode XmlSM in XmlProd.DocumentElement.SelectNodes("Configuration/Product/SalesModule"))
            {
                if (XmlSM.Attributes == null || XmlSM.Attributes["name"] == null ||
                    String.IsNullOrWhiteSpace(XmlSM.Attributes["name"].Value)) continue;

                foreach (XmlNode xSerial in XmlSM.SelectNodes("Serial"))
                {
                    if (String.IsNullOrWhiteSpace(xSerial.InnerText)) continue;
                    Modules.Add(xSerial.InnerText, XmlSM.Attributes["name"].Value);
                }
            }
        }

        /// <summary>
        /// Returns the full paths of files that meet four conditions: they sit under the expected
        /// Settings\AllUsers subpath, have Code, Host and Company nodes, are due for checking, and
        /// carry a hash that matches their content. Returns null, not an empty array, when no file
        /// qualifies.
        /// </summary>
        public string[] GetConfigurations(bool bAlsoNotExpired)
        {
            string[] aCfgs = null;
            // Either of the two install subpaths under \Standard\ is replaced by \Custom\. For a
            // base directory such as X:\Root\Standard\...\K2_ServerWS\, the scan root becomes
            // X:\Root\Custom\. If neither subpath matches, the base directory is used unchanged.
            if (String.IsNullOrWhiteSpace(m_CustomCompaniesFolder))
            {
                /*
                 *  Standard/Applications/ResKit2C/K2_Server/K2_ServerWS ->
                 *  Custom
                 *  Standard/Applications/ResKit2C/K2_Server/Files/Others ->
                 *  Custom
                 */
                m_CustomCompaniesFolder = AppDomain.CurrentDomain.BaseDirectory
                    .Replace(@"\Standard\Applications\ResKit2C\K2_Server\K2_ServerWS\", @"\Custom\")
                    .Replace(@"\Standard\Applications\ResKit2C\K2_Server\Files\Others\", @"\Custom\");
            }
            // Searches recursively. Directory.GetFiles throws DirectoryNotFoundException when the
            // folder does not exist; ExecuteService catches and logs it.
            string[] aFilesIdentified = System.IO.Directory.GetFiles(m_CustomCompaniesFolder, "Configuration.xml", System.IO.SearchOption.AllDirectories);
            // Verbose-only diagnostics in this method use fixed codes: 517 no file at all, 518
            // wrong location, 519 missing Code/Host/Company, 520 not due, 521 no hash, 522 hash
            // mismatch.
            if (Verbose)
            {
                if (aFilesIdentified == null || aFilesIdentified.Length < 1)
                {
                    StringBuilder sbMessage = new StringBuilder(200);
                    sbMessage.AppendFormat(Properties.Resources.noCfgFileFound, m_CustomCompaniesFolder);
                    ReportInformation(sbMessage.ToString(), 517, true);
                }
            }
            foreach (string filename in aFilesIdentified)
            {
                // IndexOf > 0 requires the subpath to appear after the first character, which
                // holds for any rooted path. Configuration.xml files found anywhere else under the
                // scan root are only logged.
                if (filename.IndexOf(@"\Applications\ResKit2C\K2_Server\Settings\AllUsers\Configuration.xml") > 0)
                {
                    XmlDocument xmlFile = new XmlDocument();
                    xmlFile.Load(filename);
                    DateTime TempDateTime = DateTime.MinValue;
                    // All three nodes must be direct children of a Configuration root; if any is
                    // missing the file is rejected.
                    XmlNode xmlInfo = xmlFile.SelectSingleNode("Configuration/Code");
                    XmlNode xmlHost = xmlFile.SelectSingleNode("Configuration/Host");
                    XmlNode xmlCompany = xmlFile.SelectSingleNode("Configuration/Company");
                    if (xmlInfo != null && xmlHost != null && xmlCompany != null)
                    {
                        // A missing Expiry counts as expired. An Expiry that fails to parse counts
                        // as not expired, because TryParse returning false short-circuits the &&.
                        // A parsed Expiry counts as expired only if it is in the past.
                        bool bExpired = xmlInfo.Attributes["Expiry"] == null ||
                                        DateTime.TryParse(xmlInfo.Attributes["Expiry"].Value, out TempDateTime) &&
                                        TempDateTime < DateTime.Now;
                        // Only a missing attribute or the exact text "False" (Boolean.FalseString)
                        // counts as unverified. The text "false", or any other text, counts as
                        // verified.
                        bool bNotVerified = xmlInfo.Attributes["Verified"] == null ||
                                            xmlInfo.Attributes["Verified"].Value == Boolean.FalseString;
                        if (bExpired || bAlsoNotExpired || bNotVerified)
                        {
                            String AgentHashValue = string.Empty;
                            // Walks backwards so that RemoveChild does not shift the indexes still
                            // to be visited. The first non-blank CDATA found this way is the last
                            // one in document order, which is where DoCheckConfiguration appends
                            // the hash. All direct Text and CDATA children are dropped so that the
                            // hash covers element content only. This document is never saved, so
                            // the file keeps them.
                            for (int i = xmlFile.DocumentElement.ChildNodes.Count - 1; i >= 0; i--)
                            {
                                XmlNode xChild = xmlFile.DocumentElement.ChildNodes[i];
                                if (xChild.NodeType == XmlNodeType.CDATA && string.IsNullOrWhiteSpace(AgentHashValue))
                                {
                                    AgentHashValue = xChild.Value;
                                }
                                if (xChild.NodeType == XmlNodeType.Text ||
                                    xChild.NodeType == XmlNodeType.CDATA)
                                    xmlFile.DocumentElement.RemoveChild(xChild);
                            }
                            if (!String.IsNullOrWhiteSpace(AgentHashValue))
                            {
                                // The stored value is EncryptConfigValue applied to a SHA-512 of
                                // the ASCII bytes of the root's OuterXml, written as 128
                                // upper-case hex digits (two per byte via {0:X2}). Encoding.ASCII
                                // turns characters outside ASCII into '?' before hashing.
                                // DoCheckConfiguration uses the same recipe when it writes the
                                // hash, so a file passes only if its serialized content is
                                // unchanged.
                                System.Security.Cryptography.SHA512Managed SHA512 =
                                    new System.Security.Cryptography.SHA512Managed();
                                byte[] ConfigurationHashValue =
                                    SHA512.ComputeHash(System.Text.Encoding.ASCII.GetBytes
                                                           (xmlFile.DocumentElement.OuterXml));
                                string ConfigurationHashValueStr = string.Empty;
                                for (int i = 0; i < ConfigurationHashValue.Length; i++)
                                {
                                    ConfigurationHashValueStr += String.Format("{0:X2}", ConfigurationHashValue[i]);
                                }

                                if (AgentHashValue == EncryptConfigValue(ConfigurationHashValueStr))
                                {
                                    // The result grows by one slot per accepted file and stays
                                    // null until the first match.
                                    if (aCfgs == null)
                                    {
                                        aCfgs = new string[1];
                                    }
                                    else
                                    {
                                        Array.Resize(ref aCfgs, aCfgs.Length + 1);
                                    }
                                    aCfgs[aCfgs.Length - 1] = filename;
                                }
                                else if (Verbose)
                                {
                                    StringBuilder sbMessage = new StringBuilder(200);
                                    sbMessage.AppendFormat(Properties.Resources.invalidHashCfgFile, filename);
                                    ReportInformation(sbMessage.ToString(), 522, true);
                                }
                            }
                            else if (Verbose)
                            {
                                StringBuilder sbMessage = new StringBuilder(200);
                                sbMessage.AppendFormat(Properties.Resources.noHashCfgFile, filename);
                                ReportInformation(sbMessage.ToString(), 521, true);
                            }
                        }
                        else if (Verbose)
                        {
                            StringBuilder sbMessage = new StringBuilder(200);
                            sbMessage.AppendFormat(Properties.Resources.notToBeCheckedCfgFile, filename);
                            ReportInformation(sbMessage.ToString(), 520, true);
                        }
                    }
                    else if (Verbose)
                    {
                        StringBuilder sbMessage = new StringBuilder(200);
                        sbMessage.AppendFormat(Properties.Resources.invalidCfgFile, filename);
                        ReportInformation(sbMessage.ToString(), 519, true);
                    }
                }
                else if (Verbose)
                {
                    StringBuilder sbMessage = new StringBuilder(200);
                    sbMessage.AppendFormat(Properties.Resources.badCfgFilePath, filename);
                    ReportInformation(sbMessage.ToString(), 518, true);
                }
            }
            return aCfgs;
        }

        /// <summary>
        /// Builds the document sent to the remote check from one file. It reads the IDs from Code,
        /// Host and Company and empties the root. It then rebuilds the root with ID and expiry
        /// attributes, plus User, Modules, Hosts and Companies children gathered from local config
        /// files and network interfaces. Returns null when the structure is incomplete or any of
        /// the three Value attributes is missing or blank.
        /// </summary>
        public XmlDocument GetConfigurationToBeChecked(string ConfigurationFile)
        {
            XmlDocument xmlFile = new XmlDocument();
            xmlFile.Load(ConfigurationFile);
            DateTime TempDateTime = DateTime.MinValue;
            XmlNode xmlInfo = xmlFile.SelectSingleNode("Configuration/Code");
            XmlNode xmlHost = xmlFile.SelectSingleNode("Configuration/Host");
            XmlNode xmlCompany = xmlFile.SelectSingleNode("Configuration/Company");
            if (xmlInfo != null && xmlHost != null && xmlCompany != null)
            {
                for (int i = xmlFile.DocumentElement.ChildNodes.Count - 1; i >= 0; i--)
                {
                    XmlNode xChild = xmlFile.DocumentElement.ChildNodes[i];
                    if (xChild.NodeType == XmlNodeType.Text || xChild.NodeType == XmlNodeType.CDATA)
                        xmlFile.DocumentElement.RemoveChild(xChild);
                }
                if (xmlInfo.Attributes["Value"] != null && !String.IsNullOrWhiteSpace(xmlInfo.Attributes["Value"].Value) &&
                    xmlHost.Attributes["Value"] != null && !String.IsNullOrWhiteSpace(xmlHost.Attributes["Value"].Value) &&
                    xmlCompany.Attributes["Value"] != null && !String.IsNullOrWhiteSpace(xmlCompany.Attributes["Value"].Value)
                    )
                {
                    // TempDateTime is never reassigned in this method, so Expiry is
                    // DateTime.MinValue. The expiry attribute below carries that value in the
                    // invariant "s" pattern.
                    DateTime Expiry = TempDateTime;
                    String CfgID = xmlInfo.Attributes["Value"].Value;
                    String HostID = xmlHost.Attributes["Value"].Value;
                    String HostInstance = String.Empty;
                    String HostName = String.Empty;
                    // The host instance and host name are optional and default to empty strings,
                    // as do all the company details read below.
                    if (xmlHost.Attributes["M4GOinstance"] != null)
                    {
                        HostInstance = xmlHost.Attributes["M4GOinstance"].Value;
                    }
                    if (xmlHost.Attributes["M4GOhost"] != null)
                    {
                        HostName = xmlHost.Attributes["M4GOhost"].Value;
                    }
                    String CompanyID = xmlCompany.Attributes["Value"].Value;
                    String DBServer = String.Empty;
                    String DBCompany = String.Empty;
                    String DBName = String.Empty;
                    String CompanyName = String.Empty;
                    String TaxIdNumber = String.Empty;
                    String FiscalCode = String.Empty;
                    if (xmlCompany.Attributes["DBServer"] != null)
                    {
                        DBServer = xmlCompany.Attributes["DBServer"].Value;
                    }
                    if (xmlCompany.Attributes["Company"] != null)
                    {
                        DBCompany = xmlCompany.Attributes["Company"].Value;
                    }
                    if (xmlCompany.Attributes["DBName"] != null)
                    {
                        DBName = xmlCompany.Attributes["DBName"].Value;
                    }
                    if (xmlCompany.Attributes["CompanyName"] != null)
                    {
                        CompanyName = xmlCompany.Attributes["CompanyName"].Value;
                    }
                    if (xmlCompany.Attributes["TaxIdNumber"] != null)
                    {
                        TaxIdNumber = xmlCompany.Attributes["TaxIdNumber"].Value;
                    }
                    if (xmlCompany.Attributes["FiscalCode"] != null)
                    {
                        FiscalCode = xmlCompany.Attributes["FiscalCode"].Value;
                    }

                    // RemoveAll clears both the attributes and the children of the root, including
                    // Code, Host and Company, which is why every value above is copied into locals
                    // first.
                    xmlFile.DocumentElement.RemoveAll();
                    // Configuration
                    XmlAttribute xmlAttribute1 = xmlFile.CreateAttribute("ID");
                    xmlFile.DocumentElement.Attributes.Append(xmlAttribute1);
                    xmlAttribute1.Value = CfgID;
                    XmlAttribute xmlAttribute2 = xmlFile.CreateAttribute("expiry");
                    xmlFile.DocumentElement.Attributes.Append(xmlAttribute2);
                    xmlAttribute2.Value = Expiry.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                    // User
                    XmlElement xNode1 = xmlFile.CreateElement("User");
                    xmlFile.DocumentElement.AppendChild(xNode1);
                    // GetConfig with a null application flattens UserInfo.config into Info
                    // elements under this temporary root. Each element is imported because a node
                    // created by one XmlDocument cannot be appended to another. The foreach casts
                    // every child to XmlElement, so a child of any other node type would throw.
                    XmlDocument xUserInfo = new XmlDocument();
                    xUserInfo.AppendChild(xUserInfo.CreateElement("User"));
                    GetConfig(ref xUserInfo, null, false);
                    foreach (XmlElement xInfo in xUserInfo.DocumentElement.ChildNodes)
                    {
                        xNode1.AppendChild(xmlFile.ImportNode(xInfo, true));
                    }

                    // Modules
                    XmlElement xNode2 = xmlFile.CreateElement("Modules");
                    xmlFile.DocumentElement.AppendChild(xNode2);
                    // The four licence files are read in turn into the same temporary document. It
                    // is emptied between reads so that AddModules never sees the previous file's
                    // modules again. Only the first file is reported as an error when missing
                    // (IgnoreIfMissing false); the other three may be absent without a report.
                    OrderedDictionary Modules = new OrderedDictionary();
                    XmlDocument xProduct = new XmlDocument();
                    xProduct.AppendChild(xProduct.CreateElement("Application"));
                    GetConfig(ref xProduct, "ResKit2C", false);
                    AddModules(ref Modules, xProduct);
                    xProduct.DocumentElement.RemoveAll();
                    GetConfig(ref xProduct, "UPie", true);
                    AddModules(ref Modules, xProduct);
                    xProduct.DocumentElement.RemoveAll();
                    GetConfig(ref xProduct, "Express", true);
                    AddModules(ref Modules, xProduct);
                    xProduct.DocumentElement.RemoveAll();
                    GetConfig(ref xProduct, "QnR", true);
                    AddModules(ref Modules, xProduct);
                    // The insertion order of the OrderedDictionary sets the Module order, so
                    // serials from the first licence file come first.
                    foreach (String Key in Modules.Keys)
                    {
                        XmlElement xNode11 = xmlFile.CreateElement("Module");
                        xNode2.AppendChild(xNode11);
                        XmlAttribute xmlAttribute11 = xmlFile.CreateAttribute("name");
                        xNode11.Attributes.Append(xmlAttribute11);
                        xmlAttribute11.Value = Modules[Key].ToString();
                        XmlAttribute xmlAttribute12 = xmlFile.CreateAttribute("serial");
                        xNode11.Attributes.Append(xmlAttribute12);
                        xmlAttribute12.Value = Key;
                    }

                    // Hosts
                    XmlElement xNode3 = xmlFile.CreateElement("Hosts");
                    xmlFile.DocumentElement.AppendChild(xNode3);
                    foreach (System.Net.NetworkInformation.NetworkInterface xInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (xInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback) continue;
                        if (xInterface.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Up) continue;
                        System.Net.NetworkInformation.IPInterfaceProperties xIPProps = xInterface.GetIPProperties();
                        foreach (System.Net.NetworkInformation.UnicastIPAddressInformation xAddress in xIPProps.UnicastAddresses)
                        {
                            if (xAddress.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                XmlElement xNode31 = xmlFile.CreateElement("Address");
                                xNode3.AppendChild(xNode31);
                                XmlAttribute xmlAttribute31 = xmlFile.CreateAttribute("ID");
                                xNode31.Attributes.Append(xmlAttribute31);
                                xmlAttribute31.Value = HostID;
                                XmlAttribute xmlAttribute32 = xmlFile.CreateAttribute("name");
                                xNode31.Attributes.Append(xmlAttribute32);
                                xmlAttribute32.Value = System.Net.Dns.GetHostName().ToUpper();
                                XmlAttribute xmlAttribute33 = xmlFile.CreateAttribute("MAC");
                                xNode31.Attributes.Append(xmlAttribute33);
                                // PhysicalAddress.ToString gives the hex digits without
                                // separators. Upper-casing keeps the text in one form for the
                                // server's name-and-MAC lookups.
                                xmlAttribute33.Value = xInterface.GetPhysicalAddress().ToString().ToUpper();
                                XmlAttribute xmlAttribute34 = xmlFile.CreateAttribute("current");
                                xNode31.Attributes.Append(xmlAttribute34);
                                xmlAttribute34.Value = Boolean.TrueString;
                                XmlAttribute xmlAttribute35 = xmlFile.CreateAttribute("M4host");
                                xNode31.Attributes.Append(xmlAttribute35);
                                xmlAttribute35.Value = HostName;
                                XmlAttribute xmlAttribute36 = xmlFile.CreateAttribute("M4instance");
                                xNode31.Attributes.Append(xmlAttribute36);
                                xmlAttribute36.Value = HostInstance;
                                XmlAttribute xmlAttribute37 = xmlFile.CreateAttribute("IP");
                                xNode31.Attributes.Append(xmlAttribute37);
                                xmlAttribute37.Value = xAddress.Address.ToString().ToUpper();
                                XmlAttribute xmlAttribute38 = xmlFile.CreateAttribute("DNSsuffix");
                                xNode31.Attributes.Append(xmlAttribute38);
                                xmlAttribute38.Value = xIPProps.DnsSuffix.ToUpper();
                            }
                        }
                    }

                    // Companies
                    XmlElement xNode4 = xmlFile.CreateElement("Companies");
                    xmlFile.DocumentElement.AppendChild(xNode4);
                    XmlElement xNode41 = xmlFile.CreateElement("Database");
                    xNode4.AppendChild(xNode41);
                    XmlAttribute xmlAttribute41 = xmlFile.CreateAttribute("ID");
                    xNode41.Attributes.Append(xmlAttribute41);
                    xmlAttribute41.Value = CompanyID;
                    XmlAttribute xmlAttribute42 = xmlFile.CreateAttribute("server");
                    xNode41.Attributes.Append(xmlAttribute42);
                    xmlAttribute42.Value = DBServer;
                    XmlAttribute xmlAttribute43 = xmlFile.CreateAttribute("company");
                    xNode41.Attributes.Append(xmlAttribute43);
                    xmlAttribute43.Value = DBCompany;
                    XmlAttribute xmlAttribute44 = xmlFile.CreateAttribute("current");
                    xNode41.Attributes.Append(xmlAttribute44);
                    xmlAttribute44.Value = Boolean.TrueString;
                    XmlAttribute xmlAttribute45 = xmlFile.CreateAttribute("name");
                    xNode41.Attributes.Append(xmlAttribute45);
                    xmlAttribute45.Value = DBName;
                    XmlAttribute xmlAttribute46 = xmlFile.CreateAttribute("companyname");
                    xNode41.Attributes.Append(xmlAttribute46);
                    xmlAttribute46.Value = CompanyName;
                    XmlAttribute xmlAttribute47 = xmlFile.CreateAttribute("taxidnumber");
                    xNode41.Attributes.Append(xmlAttribute47);
                    xmlAttribute47.Value = TaxIdNumber;
                    XmlAttribute xmlAttribute48 = xmlFile.CreateAttribute("fiscalcode");
                    xNode41.Attributes.Append(xmlAttribute48);
                    xmlAttribute48.Value = FiscalCode;
                    return xmlFile;
                }
                else if (Verbose)
                {
                    // Verbose-only: 523 when one of the three Value attributes is blank; 519 below
                    // when a node is missing.
                    StringBuilder sbMessage = new StringBuilder(200);
                    sbMessage.AppendFormat(Properties.Resources.noIDsCfgFile, ConfigurationFile);
                    ReportInformation(sbMessage.ToString(), 523, true);
                }
            }
            else if (Verbose)
            {
                StringBuilder sbMessage = new StringBuilder(200);
                sbMessage.AppendFormat(Properties.Resources.invalidCfgFile, ConfigurationFile);
                ReportInformation(sbMessage.ToString(), 519, true);
            }
            return null;
        }

        /// <summary>
        /// Runs the remote verification for one file and applies the answer. If there is no reply
        /// or no token, the file is kept and marked offline. A reply that fails to decrypt, or that
        /// is neither verified nor disabled, deletes the file. A verified or disabled reply updates
        /// the Code attributes. The file is rewritten only if its stored hash still matches its
        /// content, and a fresh hash is appended before saving.
        /// </summary>
        public void DoCheckConfiguration(String Request, string Token, string ConfigurationFile, Boolean bSetRecovery)
        {
            bool bVerified = false;
            bool bOffLine = false;
            DateTime Expiry = DateTime.MinValue;
            string sDisabled = string.Empty;
            XmlDocument xConfigDecrypted = null;
            XElement xmlCfg = null;
            // An empty Request or Token means ExecuteService got no token. xmlCfg then stays null
            // and the file is handled as offline below.
            if (!string.IsNullOrWhiteSpace(Request) && !String.IsNullOrWhiteSpace(Token))
            {
                xmlCfg = SOAP_VerifyConfiguration(Request, Token);
            }
            if (xmlCfg != null)
            {
                // Uses the same dash-stripped key as the encryption in ExecuteService. A null
                // result deletes the configuration file outright, so the next scan no longer finds
                // it.
                XElement xConfig = DecryptElement(xmlCfg, Token.Replace("-", ""));
                if (xConfig == null)
                {
                    System.IO.File.Delete(ConfigurationFile);
                }
                else
                {
                    // Missing or unparseable reply attributes leave the defaults: not verified,
                    // DateTime.MinValue expiry and no disabled text.
                    if (xConfig.Attribute("Verified") != null)
                    {
                        Boolean.TryParse(xConfig.Attribute("Verified").Value, out bVerified);
                    }
                    if (xConfig.Attribute("Expiry") != null)
                    {
                        DateTime.TryParse(xConfig.Attribute("Expiry").Value, out Expiry);
                    }
                    if (xConfig.Attribute("Disabled") != null)
                    {
                        sDisabled = xConfig.Attribute("Disabled").Value;
                    }
                    // An unverified reply with no disabled reason is the only decrypted reply that
                    // deletes the file. A disabled configuration is kept so the reason can be
                    // stored in it.
                    if (!bVerified && string.IsNullOrWhiteSpace(sDisabled))
                    {
                        System.IO.File.Delete(ConfigurationFile);
                    }
                    else
                    {
                        // Reloaded from disk because GetConfigurationToBeChecked emptied its own
                        // copy. This copy still has the original Code node and the trailing hash.
                        xConfigDecrypted = new XmlDocument();
                        xConfigDecrypted.Load(ConfigurationFile);
                    }
                }
            }
            else
            {
                xConfigDecrypted = new XmlDocument();
                xConfigDecrypted.Load(ConfigurationFile);
                // bVerified stays false on this path, so the rewrite below stores Verified="False"
                // and OffLine="True".
                bOffLine = true;
            }
            if (xConfigDecrypted != null)
            {
                if (bSetRecovery)
                {
                    // An offline or disabled result turns on recovery, so the next ExecuteService
                    // pass rechecks every hashed file, not only expired or unverified ones.
                    if (bOffLine || !string.IsNullOrWhiteSpace(sDisabled))
                    {
                        m_bRecovering = true;
                    }
                }
                XmlNode xmlInfo = xConfigDecrypted.SelectSingleNode("Configuration/Code");
                if (xmlInfo != null)
                {
                    String AgentHashValue = string.Empty;
                    // Same extraction as in GetConfigurations: the last CDATA child is the stored
                    // hash, and all direct Text and CDATA children are removed before hashing.
                    // This also leaves the document ready for the new hash appended below.
                    for (int i = xConfigDecrypted.DocumentElement.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        XmlNode xChild = xConfigDecrypted.DocumentElement.ChildNodes[i];
                        if (xChild.NodeType == XmlNodeType.CDATA && string.IsNullOrWhiteSpace(AgentHashValue))
                        {
                            AgentHashValue = xChild.Value;
                        }
                        if (xChild.NodeType == XmlNodeType.Text ||
                            xChild.NodeType == XmlNodeType.CDATA)
                            xConfigDecrypted.DocumentElement.RemoveChild(xChild);
                    }
                    if (!String.IsNullOrWhiteSpace(AgentHashValue))
                    {
                        System.Security.Cryptography.SHA512 SHA512 = new System.Security.Cryptography.SHA512Managed();
                        byte[] ConfigurationHashValue =
                            SHA512.ComputeHash(System.Text.Encoding.ASCII.GetBytes
                                                   (xConfigDecrypted.DocumentElement.OuterXml));
                        string ConfigurationHashValueStr = string.Empty;
                        for (int i = 0; i < ConfigurationHashValue.Length; i++)
                        {
                            ConfigurationHashValueStr += String.Format("{0:X2}", ConfigurationHashValue[i]);
                        }

                        // A file whose stored hash does not match is left on disk unchanged,
                        // neither rewritten nor deleted.
                        if (AgentHashValue == EncryptConfigValue(ConfigurationHashValueStr))
                        {
                            // Verified is written on every path through this block. The second
                            // null check picks up an attribute that the line above has just
                            // created.
                            if (xmlInfo.Attributes["Verified"] == null)
                            {
                                xmlInfo.Attributes.Append(xConfigDecrypted.CreateAttribute("Verified"));
                            }
                            if (xmlInfo.Attributes["Verified"] != null)
                            {
                                xmlInfo.Attributes["Verified"].Value = bVerified.ToString();
                            }
                            // Disabled mirrors the reply: it is set to the server's text when
                            // there is one and removed otherwise. A configuration enabled again on
                            // the server therefore loses the attribute at the next online check.
                            if (!String.IsNullOrWhiteSpace(sDisabled))
                            {
                                if (xmlInfo.Attributes["Disabled"] == null)
                                {
                                    xmlInfo.Attributes.Append(xConfigDecrypted.CreateAttribute("Disabled"));
                                }
                                if (xmlInfo.Attributes["Disabled"] != null)
                                {
                                    xmlInfo.Attributes["Disabled"].Value = sDisabled;
                                }
                            }
                            else
                            {
                                if (xmlInfo.Attributes["Disabled"] != null)
                                {
                                    xmlInfo.Attributes.Remove(xmlInfo.Attributes["Disabled"]);
                                }
                            }
                            // The year test separates a real expiry from the DateTime.MinValue
                            // default, whose year is 1. Example: an offline run never parses an
                            // expiry, so any stored Expiry attribute is removed, and
                            // GetConfigurations treats the file as expired on the next scan.
                            if (Expiry.Year >= 1900)
                            {
                                if (xmlInfo.Attributes["Expiry"] == null)
                                {
                                    xmlInfo.Attributes.Append(xConfigDecrypted.CreateAttribute("Expiry"));
                                }
                                if (xmlInfo.Attributes["Expiry"] != null)
                                {
                                    xmlInfo.Attributes["Expiry"].Value =
                                        Expiry.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                }
                            }
                            else
                            {
                                if (xmlInfo.Attributes["Expiry"] != null)
                                {
                                    xmlInfo.Attributes.Remove(xmlInfo.Attributes["Expiry"]);
                                }
                            }
                            // OffLine is present only while the last check ran without a reply; an
                            // online check removes it.
                            if (bOffLine)
                            {
                                if (xmlInfo.Attributes["OffLine"] == null)
                                {
                                    xmlInfo.Attributes.Append(xConfigDecrypted.CreateAttribute("OffLine"));
                                }
                                if (xmlInfo.Attributes["OffLine"] != null)
                                {
                                    xmlInfo.Attributes["OffLine"].Value = bOffLine.ToString();
                                }
                            }
                            else
                            {
                                if (xmlInfo.Attributes["OffLine"] != null)
                                {
                                    xmlInfo.Attributes.Remove(xmlInfo.Attributes["OffLine"]);
                                }
                                // An online verified reply also removes ClientToken, EscapeTo and
                                // ServerToken from Code. An unverified or disabled reply leaves
                                // them in place.
                                if (bVerified)
                                {
                                    if (xmlInfo.Attributes["ClientToken"] != null)
                                    {
                                        xmlInfo.Attributes.Remove(xmlInfo.Attributes["ClientToken"]);
                                    }
                                    if (xmlInfo.Attributes["EscapeTo"] != null)
                                    {
                                        xmlInfo.Attributes.Remove(xmlInfo.Attributes["EscapeTo"]);
                                    }
                                    if (xmlInfo.Attributes["ServerToken"] != null)
                                    {
                                        xmlInfo.Attributes.Remove(xmlInfo.Attributes["ServerToken"]);
                                    }
                                }
                            }
                            // The hash is recomputed after all the attribute edits and appended as
                            // the last child, so it covers exactly the content GetConfigurations
                            // hashes after stripping Text and CDATA. Any edit made after this
                            // point without rehashing would make the next scan reject the file.
                            ConfigurationHashValue = SHA512.ComputeHash(
                                System.Text.Encoding.ASCII.GetBytes(xConfigDecrypted.DocumentElement.OuterXml));
                            ConfigurationHashValueStr = string.Empty;
                            for (int i = 0; i < ConfigurationHashValue.Length; i++)
                            {
                                ConfigurationHashValueStr += String.Format("{0:X2}", ConfigurationHashValue[i]);
                            }
                            XmlCDataSection xmlHash = xConfigDecrypted.CreateCDataSection
                                (EncryptConfigValue(ConfigurationHashValueStr));
                            xConfigDecrypted.DocumentElement.AppendChild(xmlHash);
                            // Overwrites the configuration file in place.
                            xConfigDecrypted.Save(ConfigurationFile);
                        }
                    }
                }
            }
            // Logged whether or not verbose mode is on. An offline or deleted configuration is
            // always reported as not verified.
            StringBuilder sb = new StringBuilder(200);
            if (bVerified)
            {
                sb.AppendFormat(Properties.Resources.cfgVerified, ConfigurationFile);
            }
            else
            {
                sb.AppendFormat(Properties.Resources.cfgNotVerified, ConfigurationFile);
            }
            ReportInformation(sb.ToString(), 266, false);
        }

        #endregion

        #region Remote management
       
        /// <summary>
        /// Extracts serials from the request's Modules. For each of four product families, a
        /// NotForSale marker module (Ent or Pro edition) sets bNFS and removes that family's
        /// regular modules in place, so the caller's xCfg changes. The list is then accepted only
        /// if it is non-empty when there are no markers, or holds nothing but markers when there
        /// are. Returns true only when every accepted module has a non-blank serial.
        /// </summary>
        private Boolean GetSerials(ref XmlNode xCfg, out string[] aSerials, out bool bNFS)
        {
            bNFS = false;
            aSerials = null;

            if (xCfg != null)
            {
                Int16 nSalesAuto = 0;
                // Marker names do not start with the family prefix followed by a dot, so the
                // removal XPath below spares them and removes only that family's regular modules.
                if (xCfg.SelectSingleNode("Modules/Module[@name='ResKit2C-Ent.NotForSale' or @name='ResKit2C-Pro.NotForSale']") != null)
                {
                    nSalesAuto++;
                    bNFS = true;
                    // Remove Sales & Purchase engine modules
                    foreach (XmlNode xRemove in xCfg.SelectNodes("Modules/Module[starts-with(@name, 'ResKit2C.') or starts-with(@name, 'AccountingPlus.') or starts-with(@name, 'BuyPlus.') or starts-with(@name, 'InventoryPlus.') or starts-with(@name, 'ManufacturePlus.') or starts-with(@name, 'SellPlus.')]"))
                    {
                        xRemove.ParentNode.RemoveChild(xRemove);
                    }
                }
                if (xCfg.SelectSingleNode("Modules/Module[@name='Express-Ent.NotForSale' or @name='Express-Pro.NotForSale']") != null)
                {
                    nSalesAuto++;
                    bNFS = true;
                    // Remove Fatture express modules
                    foreach (XmlNode xRemove in xCfg.SelectNodes("Modules/Module[starts-with(@name, 'Express.')]"))
                    {
                        xRemove.ParentNode.RemoveChild(xRemove);
                    }
                }
                if (xCfg.SelectSingleNode("Modules/Module[@name='QnR-Ent.NotForSale' or @name='QnR-Pro.NotForSale']") != null)
                {
                    nSalesAuto++;
                    bNFS = true;
                    // Remove QnR modules
                    foreach (XmlNode xRemove in xCfg.SelectNodes("Modules/Module[starts-with(@name, 'QnR.')]"))
                    {
                        xRemove.ParentNode.RemoveChild(xRemove);
                    }
                }
                if (xCfg.SelectSingleNode("Modules/Module[@name='UPie-Ent.NotForSale' or @name='UPie-Pro.NotForSale']") != null)
                {
                    nSalesAuto++;
                    bNFS = true;
                    // Remove UPie modules
                    foreach (XmlNode xRemove in xCfg.SelectNodes("Modules/Module[starts-with(@name, 'UPie.')]"))
                    {
                        xRemove.ParentNode.RemoveChild(xRemove);
                    }
                }

                XmlNodeList aModules = xCfg.SelectNodes("Modules/Module");
                // && binds tighter than ||. Example: markers for two families plus one regular
                // module of a third family give Count 3 against nSalesAuto 2, so the request is
                // refused. Without markers, three modules that all have serials give three serials
                // and true. If one of them lacks a serial, aSerials has two entries against Count
                // 3 and the method returns false.
                if (aModules != null &&
                    (aModules.Count > 0 && !bNFS || aModules.Count == nSalesAuto && bNFS))
                {
                    foreach (XmlNode xModule in aModules)
                    {
                        if (xModule.Attributes != null && xModule.Attributes["serial"] != null && !string.IsNullOrWhiteSpace(xModule.Attributes["serial"].Value))
                        {
                            if (aSerials == null)
                            {
                                aSerials = new string[1];
                            }
                            else
                            {
                                Array.Resize(ref aSerials, aSerials.Length + 1);
                            }
                            aSerials[aSerials.Length - 1] = xModule.Attributes["serial"].Value;
                        }
                    }
                    return aSerials != null && aSerials.Length == aModules.Count;
                }
            }
            // Discards any partial list, so callers never see serials from a refused request.
            aSerials = null;
            return false;
        }

        /// <summary>
        /// Appends the downloaded service descriptor, with its RemoteWS attribute already
        /// decrypted, under the response root. AddWebLogToXml runs even when the request is not
        /// allowed or the download failed.
        /// </summary>
        public void GetWSConfiguration(ref XmlDocument xmlResponse)
        {
            if (IsRequestAllowed(true))
            {
                XmlDocument xTemp = GetWSConfigurationFrom2C();
                if (xTemp != null && xTemp.DocumentElement != null)
                {
                    xmlResponse.DocumentElement.AppendChild(
                        xmlResponse.ImportNode(xTemp.DocumentElement, true));
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }

        /// <summary>
        /// Downloads the descriptor from a fixed address and accepts only a document whose root is
        /// Config. Its RemoteWS attribute is decrypted in place before returning. Network or parse
        /// errors are logged as 793 and give null, as does a root with any other name.
        /// </summary>
        private XmlDocument GetWSConfigurationFrom2C()
        {
            try
            {
                XmlDocument xc = new XmlDocument();
                xc.Load("http://www.config-service.example/service.xml");
                if (xc.DocumentElement != null && xc.DocumentElement.Name == "Config")
                {
                    if (xc.DocumentElement.Attributes != null && xc.DocumentElement.Attributes["RemoteWS"] != null)
                    {
                        xc.DocumentElement.Attributes["RemoteWS"].Value = DecryptConfigValue(xc.DocumentElement.Attributes["RemoteWS"].Value);
                    }
                    return xc;
                }
            }
            catch (Exception ex)
            {
                ReportException(ex, 793);
            }
            return null;
        }

        /// <summary>
        /// Writes the upper-cased machine name as the root's name attribute and one ip element per
        /// IPv4 unicast address. It uses the same up, non-loopback filter and formatting as the
        /// Hosts list in GetConfigurationToBeChecked, but with lower-case attribute names.
        /// </summary>
        public void GetHost(ref XmlDocument xmlResponse)
        {
            if (IsRequestAllowed(true))
            {
                // Host name
                XmlAttribute xmlAttribute1 = xmlResponse.CreateAttribute("name");
                xmlResponse.DocumentElement.Attributes.Append(xmlAttribute1);
                xmlAttribute1.Value = System.Net.Dns.GetHostName().ToUpper();

                // Host IP
                XmlElement xIPs = xmlResponse.CreateElement("ips");
                xmlResponse.DocumentElement.AppendChild(xIPs);
                foreach (System.Net.NetworkInformation.NetworkInterface xInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (xInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback) continue;
                    if (xInterface.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Up) continue;
                    System.Net.NetworkInformation.IPInterfaceProperties xIPProps = xInterface.GetIPProperties();
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation xAddress in xIPProps.UnicastAddresses)
                    {
                        if (xAddress.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            XmlElement xNode31 = xmlResponse.CreateElement("ip");
                            xIPs.AppendChild(xNode31);
                            XmlAttribute xmlAttribute31 = xmlResponse.CreateAttribute("mac");
                            xNode31.Attributes.Append(xmlAttribute31);
                            xmlAttribute31.Value = xInterface.GetPhysicalAddress().ToString().ToUpper();
                            XmlAttribute xmlAttribute32 = xmlResponse.CreateAttribute("dnssuffix");
                            xNode31.Attributes.Append(xmlAttribute32);
                            xmlAttribute32.Value = xIPProps.DnsSuffix.ToUpper();
                            XmlAttribute xmlAttribute33 = xmlResponse.CreateAttribute("address");
                            xNode31.Attributes.Append(xmlAttribute33);
                            xmlAttribute33.Value = xAddress.Address.ToString().ToUpper();
                        }
                    }
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }

        #endregion

        #region Local service

        /// <summary>
        /// Computed once. The install subpath is swapped for the App_Data path of the login
        /// manager. The pattern starts at \Applications\, so a \Standard segment before it is kept.
        /// If neither subpath matches, the base directory is used unchanged.
        /// </summary>
        private void SetAppDataFolder()
        {
            if (String.IsNullOrWhiteSpace(m_AppDataFolder))
            {
                m_AppDataFolder = AppDomain.CurrentDomain.BaseDirectory
                    .Replace(@"\Applications\ResKit2C\K2_Server\K2_ServerWS\", @"\Taskbuilder\WebFramework\LoginManager\App_Data\")
                    .Replace(@"\Applications\ResKit2C\K2_Server\Files\Others\", @"\Taskbuilder\WebFramework\LoginManager\App_Data\");
            }
        }

        /// <summary>
        /// With a null Application, copies each child element of UserInfo.config as an Info element
        /// with upper-cased name and value. Otherwise copies the root of
        /// &lt;Application&gt;.Licensed.config under the response root. A missing file is logged as
        /// error 779 unless IgnoreIfMissing is set. Load or copy failures are logged as 778 and
        /// leave whatever was appended so far.
        /// </summary>
        public void GetConfig(ref XmlDocument xmlResponse, String Application, bool IgnoreIfMissing)
        {
            if (IsRequestAllowed(true))
            {
                SetAppDataFolder();
                string sFile;
                if (Application != null)
                {
                    sFile = System.IO.Path.Combine(m_AppDataFolder, Application + ".Licensed.config");
                }
                else
                {
                    sFile = System.IO.Path.Combine(m_AppDataFolder, "UserInfo.config");
                }
                if (System.IO.File.Exists(sFile))
                {
                    XmlDocument XmlCfg = new XmlDocument();
                    try
                    {
                        XmlCfg.Load(sFile);
                        if (Application == null)
                        {
                            // The loop casts each child to XmlElement, so a comment or any other
                            // non-element child throws InvalidCastException. That is logged as 778
                            // and ends the copy at that point.
                            foreach (XmlElement xInfo in XmlCfg.DocumentElement.ChildNodes)
                            {
                                if (string.IsNullOrWhiteSpace(xInfo.Name)) continue;
                                // Example: <City>Rome</City> becomes Info name="CITY"
                                // value="ROME". <ActivityCode>x</ActivityCode> is skipped because
                                // ACTIVITYCODE is in the ignore list, and an element holding only
                                // whitespace is skipped too.
                                if (m_UserInfoIgnored.Contains(xInfo.Name.ToUpper())) continue;
                                if (string.IsNullOrWhiteSpace(xInfo.InnerText)) continue;
                                XmlElement xNode2 = xmlResponse.CreateElement("Info");
                                xmlResponse.DocumentElement.AppendChild(xNode2);
                                XmlAttribute xmlAttribute1 = xmlResponse.CreateAttribute("name");
                                xNode2.Attributes.Append(xmlAttribute1);
                                xmlAttribute1.Value = xInfo.Name.ToUpper();
                                XmlAttribute xmlAttribute2 = xmlResponse.CreateAttribute("value");
                                xNode2.Attributes.Append(xmlAttribute2);
                                xmlAttribute2.Value = xInfo.InnerText.ToUpper();
                            }
                        }
                        else
                        {
                            // Setting InnerXml re-parses the serialized root inside the response
                            // document, so no ImportNode is needed.
                            XmlDocumentFragment xLicensed = xmlResponse.CreateDocumentFragment();
                            xLicensed.InnerXml = XmlCfg.DocumentElement.OuterXml;
                            xmlResponse.DocumentElement.AppendChild(xLicensed);
                        }
                        StringBuilder sbMessage = new StringBuilder(50);
                        sbMessage.AppendFormat(Properties.Resources.licFile, sFile);
                        ReportInformation(sbMessage.ToString(), 267, true);
                    }
                    catch (Exception ex)
                    {
                        ReportException(ex, 778);
                    }
                }
                else if (!IgnoreIfMissing)
                {
                    StringBuilder sbMessage = new StringBuilder(50);
                    sbMessage.AppendFormat(Properties.Resources.licMissing, sFile);
                    ReportError(sbMessage.ToString(), 779);
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }

        /// <summary>
        /// Asks the login manager SOAP service on the configured host for all user names and adds
        /// one User element per name. The instance segment and its slash are inserted only when
        /// that setting is not blank. Failures are logged as 798 and keep the users added so far.
        /// </summary>
        public void EnumUsers(ref XmlDocument xmlResponse)
        {
            if (IsRequestAllowed(true))
            {
                String M4GOHost, M4GOInstance;
                int K2ServerLocalConfigTimeoutMinutes, CheckOtherServicesTimerMinutes;
                bool K2ServerLocalConfigAsync;
                GetLocalSettings(out M4GOHost, out M4GOInstance, out K2ServerLocalConfigTimeoutMinutes, out K2ServerLocalConfigAsync, out CheckOtherServicesTimerMinutes);
                try
                {
                    System.ServiceModel.BasicHttpBinding myBinding = new System.ServiceModel.BasicHttpBinding();
                    myBinding.MaxReceivedMessageSize = int.MaxValue;
                    System.ServiceModel.EndpointAddress myEndpoint = new System.ServiceModel.EndpointAddress("http://" + M4GOHost + "/" +
                        (String.IsNullOrWhiteSpace(M4GOInstance) ? "" : M4GOInstance + "/") + "LoginManager/LoginManager.asmx");
                    LoginManager.AlrorelLoginManagerSoapClient myClient = new LoginManager.AlrorelLoginManagerSoapClient(myBinding, myEndpoint);
                    foreach (String sUser in myClient.EnumAllUsers())
                    {
                        XmlElement xNode1 = xmlResponse.CreateElement("User");
                        xmlResponse.DocumentElement.AppendChild(xNode1);
                        XmlAttribute xmlAttribute1 = xmlResponse.CreateAttribute("name");
                        xNode1.Attributes.Append(xmlAttribute1);
                        xmlAttribute1.Value = sUser;
                    }
                }
                catch (Exception ex)
                {
                    ReportException(ex, 798);
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }
        #endregion

        #region Cache management

        /// <summary>
        /// Accepts exactly ten ASCII digits. Example: "0123456789" passes; "12345" (too short) and
        /// "01234A6789" fail.
        /// </summary>
        private Boolean ClientTokenIsValid(String ClientToken)
        {
            if (!string.IsNullOrWhiteSpace(ClientToken) && ClientToken.Length == 10)
            {
                for (int i = 0; i < ClientToken.Length; i++)
                {
                    if (ClientToken[i] < '0' || ClientToken[i] > '9')
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a string with one character per client-token digit, each picked from Token by a
        /// cursor for that digit's class. Digits 0-3 take upper-case letters, 4-7 lower-case
        /// letters and 8-9 digits. A cursor starts on its first use, at the front (+1) if the digit
        /// sits at an even index or at the back (-1) if odd. It moves one step per later use,
        /// skipping characters of the wrong kind. Once a cursor runs past the end of Token its
        /// class adds nothing more, so the result can be shorter than ClientToken.
        /// </summary>
        private String ComputeServerToken(String ClientToken, String Token)
        {
            #region Compute server verification token
            string ServerToken = string.Empty;
            int n1 = 0;
            int n2 = 0;
            int n3 = 0;
            for (int i = 0; i < ClientToken.Length; i++)
            {
                if (ClientToken[i] >= '0' && ClientToken[i] <= '3')
                {
                    if (n1 == 0)
                    {
                        // Integer division truncates, so the test is true exactly when i is even.
                        // Example: i = 3 compares 1.5 with 1, so the cursor starts at -1 and reads
                        // from the end.
                        if ((double)i / 2 == i / 2)
                        {
                            n1 = 1;
                        }
                        else
                        {
                            n1 = -1;
                        }
                    }
                    else if (n1 > 0)
                    {
                        n1++;
                    }
                    else
                    {
                        n1--;
                    }
                    // Example with Token "aB3cD" and a client token starting "259". '2' at index 0
                    // starts n1 at 1, skips 'a' and takes 'B'. '5' at index 1 starts n2 at -1,
                    // skips 'D' and takes 'c'. '9' at index 2 starts n3 at 1, skips 'a' and 'B'
                    // and takes '3'. The result begins "Bc3".
                    bool bFound = false;
                    while (Math.Abs(n1) <= Token.Length && !bFound)
                    {
                        char c;
                        if (n1 > 0)
                        {
                            // A positive cursor indexes from the front (1 is Token[0]); a negative
                            // one indexes from the back (-1 is the last character).
                            c = Token[n1 - 1];
                        }
                        else
                        {
                            c = Token[Token.Length + n1];
                        }
                        if (c >= 'A' && c <= 'Z')
                        {
                            ServerToken += c;
                            bFound = true;
                        }
                        else if (n1 > 0)
                        {
                            n1++;
                        }
                        else
                        {
                            n1--;
                        }
                    }
                }
                else if (ClientToken[i] >= '4' && ClientToken[i] <= '7')
                {
                    if (n2 == 0)
                    {
                        if ((double)i / 2 == i / 2)
                        {
                            n2 = 1;
                        }
                        else
                        {
                            n2 = -1;
                        }
                    }
                    else if (n2 > 0)
                    {
                        n2++;
                    }
                    else
                    {
                        n2--;
                    }
                    bool bFound = false;
                    while (Math.Abs(n2) <= Token.Length && !bFound)
                    {
                        char c;
                        if (n2 > 0)
                        {
                            c = Token[n2 - 1];
                        }
                        else
                        {
                            c = Token[Token.Length + n2];
                        }
                        if (c >= 'a' && c <= 'z')
                        {
                            ServerToken += c;
                            bFound = true;
                        }
                        else if (n2 > 0)
                        {
                            n2++;
                        }
                        else
                        {
                            n2--;
                        }
                    }
                }
                else
                {
                    // Any other character lands here. IsValidEscapeToken checks the client token
                    // with ClientTokenIsValid first, so on that path only 8 and 9 arrive.
                    if (n3 == 0)
                    {
                        if ((double)i / 2 == i / 2)
                        {
                            n3 = 1;
                        }
                        else
                        {
                            n3 = -1;
                        }
                    }
                    else if (n3 > 0)
                    {
                        n3++;
                    }
                    else
                    {
                        n3--;
                    }
                    bool bFound = false;
                    while (Math.Abs(n3) <= Token.Length && !bFound)
                    {
                        char c;
                        if (n3 > 0)
                        {
                            c = Token[n3 - 1];
                        }
                        else
                        {
                            c = Token[Token.Length + n3];
                        }
                        if (c >= '0' && c <= '9')
                        {
                            ServerToken += c;
                            bFound = true;
                        }
                        else if (n3 > 0)
                        {
                            n3++;
                        }
                        else
                        {
                            n3--;
                        }
                    }
                }
            }
            #endregion
            return ServerToken;
        }

        /// <summary>
        /// Recomputes the server token from the configuration ID, host ID, client token and escape
        /// date, and compares it with the one supplied. Returns false unless the request is
        /// allowed, both IDs and the server token are non-blank, the client token is ten digits,
        /// and EscapeTo plus one day is still in the future.
        /// </summary>
        public Boolean IsValidEscapeToken(String ConfigurationID, String HostID, String ClientToken, DateTime EscapeTo, String ServerToken)
        {
            if (IsRequestAllowed(true) &&
                !String.IsNullOrWhiteSpace(ConfigurationID) &&
                !String.IsNullOrWhiteSpace(HostID) &&
                ClientTokenIsValid(ClientToken) &&
                !String.IsNullOrWhiteSpace(ServerToken) &&
                EscapeTo.AddDays(1) > DateTime.Now)
            {
                String szTmpServerToken = string.Empty;
                ConfigurationID = ConfigurationID.Replace("-","");
                HostID = HostID.Replace("-", "");
                // Replace substitutes both placeholders. The pattern is therefore 3 X, the client
                // token, 3 K, 3 X, the client token and 3 K: 32 characters.
                string Pattern = "XXX0000000000KKKXXX0000000000KKK"
                                    .Replace("0000000000", ClientToken);
                // Each X takes the dash-free configuration ID character at the same index, and
                // each K the host ID character at the same index. That means positions 0-2 and
                // 16-18 come from the configuration ID and 13-15 and 29-31 from the host ID. A
                // position beyond the ID's length keeps its placeholder letter.
                for (int i = 0; i < Pattern.Length; i++)
                {
                    if (Pattern[i] == 'X' && i < ConfigurationID.Length)
                    {
                        Pattern = Pattern.Substring(0, i) +
                                    ConfigurationID[i] +
                                    Pattern.Substring(i + 1);
                    }
                    else if (Pattern[i] == 'K' && i < HostID.Length)
                    {
                        Pattern = Pattern.Substring(0, i) +
                                    HostID[i] +
                                    Pattern.Substring(i + 1);
                    }
                }
                // The escape date is formatted with the invariant short-date pattern, so the text
                // does not depend on the server's culture. Encrypting it under the pattern gives
                // the Token that ComputeServerToken picks from. The final comparison is
                // case-sensitive.
                String CryptEscapeTo = Crypt.EncryptString(
                    EscapeTo.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo), Pattern);
                szTmpServerToken = ComputeServerToken(ClientToken, CryptEscapeTo);
                return string.Compare(ServerToken, szTmpServerToken, false) == 0;
            }
            return false;
        }

        /// <summary>
        /// Restarts the local-config timer with a fixed 30-second interval. The timer and its
        /// handler are set up only once, and warning 513 is logged only when the timer is first
        /// created.
        /// </summary>
        public void StartLocalConfigTimer()
        {
            StopLocalConfigTimer();
            int CheckOtherServicesAndK2ConfigTimerSeconds = 30;
            if (m_LocalConfigTimer == null)
            {
                m_LocalConfigTimer = new K2Timer();
                m_LocalConfigTimer.Elapsed += LocalConfigTimer_Tick;
                StringBuilder sbMessage = new StringBuilder(50);
                sbMessage.AppendFormat(Properties.Resources.LocalConfigTimerSeconds, CheckOtherServicesAndK2ConfigTimerSeconds);
                ReportWarning(sbMessage.ToString(), 513);
            }
            if (m_LocalConfigTimer != null)
            {
                m_LocalConfigTimer.Interval = CheckOtherServicesAndK2ConfigTimerSeconds * 1000;
                m_LocalConfigTimer.Start();
            }
        }

        /// <summary>
        /// Returns whether the timer was enabled before it was stopped; false if it was never
        /// created.
        /// </summary>
        public Boolean StopLocalConfigTimer()
        {
            Boolean WasRunning = false;
            if (m_LocalConfigTimer != null)
            {
                WasRunning = m_LocalConfigTimer.Enabled;
                m_LocalConfigTimer.Stop();
            }
            return WasRunning;
        }

        /// <summary>
        /// Runs only when the base service tick is not in progress, on weekdays, and between 09:00
        /// and 12:00 or between 14:00 and 17:00, both ends included. It stops the service timer,
        /// sets m_bRecovering if UserInfo.config has a newer write time, and restarts the timer
        /// only if StopServiceTimer reported it running. Returns true whenever the window matched,
        /// whether or not the file changed. Example: Tuesday 10:30 runs; Tuesday 13:00 or Saturday
        /// 10:30 returns false at once.
        /// </summary>
        public Boolean RunLocalConfigCheck()
        {
            DateTime dtNow = DateTime.Now;
            if (!OnServiceTick &&
                dtNow.DayOfWeek != DayOfWeek.Sunday && dtNow.DayOfWeek != DayOfWeek.Saturday)
            {
                if (
                    (dtNow.TimeOfDay >= new TimeSpan(9, 0, 0) && dtNow.TimeOfDay <= new TimeSpan(12, 0, 0)) ||
                    (dtNow.TimeOfDay >= new TimeSpan(14, 0, 0) && dtNow.TimeOfDay <= new TimeSpan(17, 0, 0))
                    )
                {
                    bool bCheckService = StopServiceTimer(false);
                    SetAppDataFolder();
                    bool bRecovering = false;
                    try
                    {
                        // The first successful read always counts as a change because
                        // m_LocalConfigTime is still null. Read errors are logged as 791 and leave
                        // the stored time as it was.
                        DateTime dtLocalConfig =
                            System.IO.File.GetLastWriteTime(System.IO.Path.Combine(m_AppDataFolder, "UserInfo.config"));
                        if (m_LocalConfigTime == null || dtLocalConfig > m_LocalConfigTime)
                        {
                            bRecovering = true;
                        }
                        m_LocalConfigTime = dtLocalConfig;
                    }
                    catch (Exception ex)
                    {
                        ReportException(ex, 791);
                    }
                    if (bRecovering)
                    {
                        m_bRecovering = true;
                    }
                    if (bCheckService)
                    {
                        StartServiceTimer(false);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stops the timer first so that a long check cannot overlap the next tick. It restarts the
        /// timer only while the Windows service named m_Name reports Running; after the service
        /// stops, the timer stays off.
        /// </summary>
        private void LocalConfigTimer_Tick(object sender, EventArgs e)
        {
            StopLocalConfigTimer();
            ReportInformation(Properties.Resources.localconfigTick, 10, true);
            RunLocalConfigCheck();
            ServiceController xMonitor = new ServiceController(m_Name);
            if (xMonitor != null && xMonitor.Status == ServiceControllerStatus.Running)
            {
                StartLocalConfigTimer();
            }
        }

        #endregion

        #region Upgrade service configuration files

        /// <summary>
        /// Applies numbered upgrade steps to the old configuration file, in order, from the step
        /// after the old file's "rel" up to the new file's "rel", then writes the new number into
        /// the old file. A missing or unparseable number counts as 0. Example: old 8 and new 11 run
        /// steps 9, 10 and 11; old 11 and new 11 run nothing but still rewrite rel. Always returns
        /// true.
        /// </summary>
        protected override Boolean UpgradeConfigFile(String sNewConfig, String sOldConfig)
        {
            Int32 iCurrentRelease;
            if (!Int32.TryParse(GetApplicationSetting("rel", false, "", sOldConfig), out iCurrentRelease))
            {
                iCurrentRelease = 0;
            }
            Int32 iNewRelease;
            if (!Int32.TryParse(GetApplicationSetting("rel", false, "", sNewConfig), out iNewRelease))
            {
                iNewRelease = 0;
            }
            for (int iNextRelease = iCurrentRelease + 1; iNextRelease <= iNewRelease; iNextRelease++)
            {
                if (iNextRelease == 1)
                {
                    // Step 1 starts from an empty list, so the old file's check requests are
                    // replaced by the nine taken from the new file. Later steps start from the old
                    // file's own list and merge or delete single entries.
                    K2CheckRequest[] aCheckRequests = null;
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.localconfig.gethost", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.localconfig.getuserinfo", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.localconfig.getmodules", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.localconfig.enumusers", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.remoteconfig.getconfiguration", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.remoteconfig.updateconfiguration", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.remoteconfig.checkcompany", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.remoteconfig.checkhost", sNewConfig));
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.remoteconfig.checkconfiguration", sNewConfig));
                    SetCheckRequests(aCheckRequests, sOldConfig);
                }
                else if (iNextRelease == 2)
                {
                    K2CheckRequest[] aCheckRequests = GetCheckRequests(null, sOldConfig);
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.localconfig.getwsconfiguration", sNewConfig));
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.get2cconfig");
                    SetCheckRequests(aCheckRequests, sOldConfig);
                }
                else if (iNextRelease == 3)
                {
                    // Steps 3, 4, 6 and 10 change plain application settings instead. Step 3
                    // resets the instance setting to empty, steps 4 and 6 delete obsolete keys,
                    // and step 10 turns on SingleJobLogin.
                    SetApplicationSetting("M4GOInstance", "", false, sOldConfig);
                }
                else if (iNextRelease == 4)
                {
                    RemoveApplicationSetting("AppDataPath", sOldConfig);
                }
                else if (iNextRelease == 5)
                {
                    K2CheckRequest[] aCheckRequests = GetCheckRequests(null, sOldConfig);
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.remoteconfig.gettoken", sNewConfig));
                    SetCheckRequests(aCheckRequests, sOldConfig);
                }
                else if (iNextRelease == 6)
                {
                    RemoveApplicationSetting("ConfigTimerSeconds", sOldConfig);
                }
                else if (iNextRelease == 7)
                {
                    K2CheckRequest[] aCheckRequests = GetCheckRequests(null, sOldConfig);
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.usercheck_purge");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.usercheck_add");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.usercheck_find");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.usercheck_enum");
                    SetCheckRequests(aCheckRequests, sOldConfig);
                }
                else if (iNextRelease == 8)
                {
                    K2CheckRequest[] aCheckRequests = GetCheckRequests(null, sOldConfig);
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.enumcompanies");
                    SetCheckRequests(aCheckRequests, sOldConfig);
                }
                else if (iNextRelease == 9)
                {
                    K2CheckRequest[] aCheckRequests = GetCheckRequests(null, sOldConfig);
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.remoteconfig.verifyconfiguration", sNewConfig));
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_purge");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_add");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_find");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_enum");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_expired");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_renew");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_expiredhost");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_renewhosts");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_expiredcompany");
                    aCheckRequests = DeleteCheckRequest(aCheckRequests, "k2_server.localconfig.configurationcheck_renewcompanies");
                    SetCheckRequests(aCheckRequests, sOldConfig);
                }
                else if (iNextRelease == 10)
                {
                    SetApplicationSetting("SingleJobLogin", "True", false, sOldConfig);
                }
                else if (iNextRelease == 11)
                {
                    K2CheckRequest[] aCheckRequests = GetCheckRequests(null, sOldConfig);
                    aCheckRequests = MergeCheckRequest(aCheckRequests, GetCheckRequests("k2_server.localconfig.isvalidescapetoken", sNewConfig));
                    SetCheckRequests(aCheckRequests, sOldConfig);
                }
            }
            SetApplicationSetting("rel", iNewRelease.ToString(System.Globalization.NumberFormatInfo.InvariantInfo), false, sOldConfig);
            return true;
        }

        #endregion

        #region Local settings

        /// <summary>
        /// Reads the local-service settings with their defaults: host "localhost", empty instance,
        /// 5-minute values and async on. TryParse sets the out value to 0 or false when parsing
        /// fails, so a present but malformed value yields 0 or false, not the default.
        /// </summary>
        public void GetLocalSettings(out String M4GOHost, out String M4GOInstance, out int K2ServerLocalConfigTimeoutMinutes, out bool K2ServerLocalConfigAsync, out int CheckOtherServicesTimerMinutes, String sUseConfigFile = null)
        {
            M4GOHost = GetApplicationSetting("M4GOHost", false, "localhost", sUseConfigFile);
            M4GOInstance = GetApplicationSetting("M4GOInstance", false, "", sUseConfigFile);
            Int32.TryParse(GetApplicationSetting("K2ServerLocalConfigTimeoutMinutes", false, "5", sUseConfigFile), out K2ServerLocalConfigTimeoutMinutes);
            Boolean.TryParse(GetApplicationSetting("K2ServerLocalConfigAsync", false, "True", sUseConfigFile), out K2ServerLocalConfigAsync);
            Int32.TryParse(GetApplicationSetting("CheckOtherServicesTimerMinutes", false, "5", sUseConfigFile), out CheckOtherServicesTimerMinutes);
        }

        /// <summary>
        /// Writes the same five keys. Numbers and booleans are stored with ToString, the form that
        /// GetLocalSettings parses back.
        /// </summary>
        public void SetLocalSettings(String M4GOHost, String M4GOInstance, int K2ServerLocalConfigTimeoutMinutes, bool K2ServerLocalConfigAsync, int CheckOtherServicesTimerMinutes, String sUseConfigFile = null)
        {
            SetApplicationSetting("M4GOHost", M4GOHost, false, sUseConfigFile);
            SetApplicationSetting("M4GOInstance", M4GOInstance, false, sUseConfigFile);
            SetApplicationSetting("K2ServerLocalConfigTimeoutMinutes", K2ServerLocalConfigTimeoutMinutes.ToString(), false, sUseConfigFile);
            SetApplicationSetting("K2ServerLocalConfigAsync", K2ServerLocalConfigAsync.ToString(), false, sUseConfigFile);
            SetApplicationSetting("CheckOtherServicesTimerMinutes", CheckOtherServicesTimerMinutes.ToString(), false, sUseConfigFile);
        }
        #endregion

        #region Remote methods

        #region Remote cache

        /// <summary>
        /// Hands the caller a token tied to its request address. Expired entries are first purged
        /// from the shared cache. The caller's existing entry is then reused, or a new TokenCache
        /// is added, and its Token becomes the response root's token attribute. Callers with the
        /// same address share one entry until it expires. Without a request address nothing is
        /// added.
        /// </summary>
        public void GetToken(ref XmlDocument xmlResponse, String Request, ref OrderedDictionary cacheTokens)
        {
            if (IsRequestAllowed(true))
            {
                String RequestAddress = this.RequestAddress;
                if (!String.IsNullOrWhiteSpace(RequestAddress))
                {
                    // Elimina le sessioni scadute dal nostro elenco
                    System.Collections.ArrayList trash = new System.Collections.ArrayList();
                    // Keys are collected first and removed afterwards, because removing from the
                    // OrderedDictionary while enumerating its Keys would throw.
                    foreach (string k in cacheTokens.Keys)
                    {
                        if (((TokenCache)cacheTokens[k]).Expiry < DateTime.Now)
                        {
                            trash.Add(k);
                        }
                    }
                    foreach (string k in trash)
                    {
                        cacheTokens.Remove(k);
                    }
                    // Prova a recuperare eventuali dati salvati
                    TokenCache oldCache = (TokenCache)cacheTokens[RequestAddress];
                    if (oldCache == null)
                    {
                        // Crea un nuovo token
                        oldCache = new TokenCache();
                        cacheTokens.Add(RequestAddress, oldCache);
                    }

                    XmlAttribute xmlAttribute2 = xmlResponse.CreateAttribute("token");
                    xmlResponse.DocumentElement.Attributes.Append(xmlAttribute2);
                    xmlAttribute2.InnerText = oldCache.Token;
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }

        /// <summary>
        /// Returns the decrypted request root only when the caller's address has an unexpired cache
        /// entry whose token equals Token exactly. An expired entry is removed on the spot.
        /// Decryption or XML errors are logged as 777 and give null, as does any mismatch, so a
        /// caller must first get a token from the same address.
        /// </summary>
        private XmlNode DecryptRequest(String Request, String Token, ref OrderedDictionary cacheTokens)
        {
            if (!String.IsNullOrWhiteSpace(Request) && !String.IsNullOrWhiteSpace(Token))
            {
                String RequestAddress = this.RequestAddress;
                if (!String.IsNullOrWhiteSpace(RequestAddress))
                {
                    // Prova a recuperare eventuali dati salvati
                    TokenCache oldCache = (TokenCache)cacheTokens[RequestAddress];
                    if (oldCache != null)
                    {
                        if (oldCache.Expiry < DateTime.Now)
                        {
                            // Elimina le sessioni scadute dal nostro elenco
                            cacheTokens.Remove(RequestAddress);
                        }
                        else if (oldCache.Token == Token)
                        {
                            try
                            {
                                Request = Decrypt(Request, Token.Replace("-", ""));
                                XmlDocument xmlRequest = new XmlDocument();
                                xmlRequest.LoadXml(Request);
                                return xmlRequest.DocumentElement;
                            }
                            catch (Exception ex)
                            {
                                ReportException(ex, 777);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Mirror of DecryptRequest for replies. It encrypts the node's OuterXml with the dash-free
        /// token under the same address and token checks, and returns null when a check fails or
        /// encryption throws (logged as 777).
        /// </summary>
        private String EncryptNode(XmlNode Node, String Token, ref OrderedDictionary cacheTokens)
        {
            if (!String.IsNullOrWhiteSpace(Node.OuterXml) && !String.IsNullOrWhiteSpace(Token))
            {
                String RequestAddress = this.RequestAddress;
                if (!String.IsNullOrWhiteSpace(RequestAddress))
                {
                    // Prova a recuperare eventuali dati salvati
                    TokenCache oldCache = (TokenCache)cacheTokens[RequestAddress];
                    if (oldCache != null)
                    {
                        if (oldCache.Expiry < DateTime.Now)
                        {
                            // Elimina le sessioni scadute dal nostro elenco
                            cacheTokens.Remove(RequestAddress);
                        }
                        else if (oldCache.Token == Token)
                        {
                            try
                            {
                                return Encrypt(Node.OuterXml, Token.Replace("-", ""));
                            }
                            catch (Exception ex)
                            {
                                ReportException(ex, 777);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds which stored configuration the serials belong to, grouping rows by
        /// ConfigurationGUID. Serials without a GUID form one group whose joined configuration
        /// columns are all NULL, so ISNULL supplies zero limits, the caller's NFS flag and not
        /// disabled. Such a group marks a new configuration allowing 1 host and either 3 companies
        /// (NFS) or 1. The first coded group with matching NFS gives the code. Any other code, or
        /// an NFS mismatch, empties the result and zeroes the limits.
        /// </summary>
        private String GetConfigurationCode(String[] aSerials, bool bNFS, out bool bNewConfig, out Int16 MaxHosts, out Int16 MaxCompanies, out Boolean IsDisabled, out String DisableReason, SqlConnection aSQLConn)
        {
            string sConfigurationCode = string.Empty;
            bNewConfig = false;
            MaxHosts = 0;
            MaxCompanies = 0;
            IsDisabled = false;
            DisableReason = string.Empty;
            // The NFS default is written into the SQL text as the literal '1' or '0'. The serials
            // go in as parameters named @Serial0, @Serial1 and so on.
            String sQry = "SELECT S.[ConfigurationGUID], " +
                    "MIN(ISNULL(C.[MaxHosts], 0)), " +
                    "MIN(ISNULL(C.[MaxCompanies], 0)), " +
                    "MAX(ISNULL(C.[NFS],'" + (bNFS ? "1" : "0") + "')), " +
                    "MAX(ISNULL(C.[IsDisabled], '0')), " +
                    "MAX(ISNULL(C.[DisableReason], '')) " +
                    "FROM [dbo].[EB_Serials] S LEFT OUTER JOIN [dbo].[EB_Configurations] C ON C.[ConfigurationGUID]=S.[ConfigurationGUID] " +
                    "WHERE S.[Serial] IN (";
            SqlCommand sqlCmd = new SqlCommand(string.Empty, aSQLConn);
            bool bFirst = true;
            int iSerial = 0;
            foreach (string Serial in aSerials)
            {
                if (!bFirst)
                {
                    sQry += ",";
                }
                else
                {
                    bFirst = false;
                }
                string sParam = "@Serial" + iSerial++;
                sQry += sParam;
                sqlCmd.Parameters.AddWithValue(sParam, Serial);
            }
            sQry += ")" +
                    "GROUP BY S.[ConfigurationGUID]";
            sqlCmd.CommandText = sQry;
            SqlDataReader aReader = sqlCmd.ExecuteReader();
            // Example: serials A and B both stored under configuration G with NFS '0', queried
            // with bNFS false, give one row and return G with G's limits. If A belonged to G and B
            // to H, the second row's code differs from G, so the method returns an empty code with
            // both limits 0.
            while (aReader.Read())
            {
                string sCfgCode = string.Empty;
                bool bNFSSerial = bNFS;
                if (!aReader.IsDBNull(0))
                {
                    sCfgCode = aReader.GetString(0);
                    if (!aReader.IsDBNull(1))
                    {
                        MaxHosts = aReader.GetInt16(1);
                    }
                    else
                    {
                        MaxHosts = 1;
                    }
                    if (!aReader.IsDBNull(2))
                    {
                        MaxCompanies = aReader.GetInt16(2);
                    }
                    else if (bNFS)
                    {
                        MaxCompanies = 3;
                    }
                    else
                    {
                        MaxCompanies = 1;
                    }
                    if (!aReader.IsDBNull(3))
                    {
                        bNFSSerial = aReader.GetString(3) == "1";
                    }
                    if (!aReader.IsDBNull(4))
                    {
                        IsDisabled = aReader.GetString(4) == "1";
                    }
                    if (!aReader.IsDBNull(5))
                    {
                        DisableReason = aReader.GetString(5);
                    }
                }
                // bNFSSerial holds the stored NFS flag, or the caller's when none is stored, so a
                // group matches only when both agree.
                if (string.IsNullOrWhiteSpace(sCfgCode) && bNFSSerial == bNFS)
                {
                    bNewConfig = true;
                    MaxHosts = 1;
                    if (bNFS)
                    {
                        MaxCompanies = 3;
                    }
                    else
                    {
                        MaxCompanies = 1;
                    }
                }
                else
                {
                    bNewConfig = false;
                    if (string.IsNullOrWhiteSpace(sConfigurationCode) && bNFSSerial == bNFS)
                    {
                        sConfigurationCode = sCfgCode;
                    }
                    else if (sConfigurationCode != sCfgCode || bNFSSerial != bNFS)
                    {
                        sConfigurationCode = string.Empty;
                        MaxHosts = 0;
                        MaxCompanies = 0;
                        break;
                    }
                }
            }
            aReader.Close();
            return sConfigurationCode;
        }

        /// <summary>
        /// Collects the mail recipients and switches for a configuration from its information rows.
        /// Defaults: mail and decrypted XML are on for interactive calls and off for background
        /// ones. The XML attachment and dealer copy are off, required privacy is true and optional
        /// privacy false. Rows for the other mode are ignored. Example: a background call with
        /// EMAILINTERACTIVE=true and EMAILBACKGROUND=false ends with eMail false. A value that is
        /// not a boolean sets the flag to false.
        /// </summary>
        private void GetMailInfo(String ConfigurationCode, bool bBackground, SqlConnection aSQLConn, out String Name, out String Company, out String eMailAddress, out String DealereMailAddress, out Boolean eMail, out Boolean eMailXml, out Boolean eMailXmlDecrypt, out Boolean DealereMail, out Boolean PrivacyRequired, out Boolean PrivacyOptional)
        {
            Name = string.Empty;
            Company = string.Empty;
            eMailAddress = string.Empty;
            DealereMailAddress = string.Empty;
            eMail = !bBackground;
            eMailXml = false;
            eMailXmlDecrypt = !bBackground;
            DealereMail = false;
            PrivacyRequired = true;
            PrivacyOptional = false;
            M4GOEBConfigurationsTableAdapters.EB_ConfigurationsInformationsTableAdapter Infoadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsInformationsTableAdapter();
            Infoadp.Connection = aSQLConn;
            M4GOEBConfigurations.EB_ConfigurationsInformationsDataTable dtInfo = new M4GOEBConfigurations.EB_ConfigurationsInformationsDataTable();
            Infoadp.Fill(dtInfo, ConfigurationCode);
            foreach (M4GOEBConfigurations.EB_ConfigurationsInformationsRow rwInfo in dtInfo)
            {
                if (rwInfo.IsNull("Name") || rwInfo.IsNull("Value")) continue;
                // Row names are matched case-sensitively in upper case. Rows with any other name,
                // or with a null name or value, are skipped.
                switch (rwInfo.Name)
                {
                    case "NAME":
                        Name = rwInfo.Value;
                        break;
                    case "COMPANY":
                        Company = rwInfo.Value;
                        break;
                    case "EMAIL":
                        eMailAddress = rwInfo.Value;
                        break;
                    case "EMAILINTERACTIVE":
                        if (bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out eMail);
                        break;
                    case "EMAILINTERACTIVEXML":
                        if (bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out eMailXml);
                        break;
                    case "EMAILINTERACTIVEXMLDECRYPT":
                        if (bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out eMailXmlDecrypt);
                        break;
                    case "EMAILBACKGROUND":
                        if (!bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out eMail);
                        break;
                    case "EMAILBACKGROUNDXML":
                        if (!bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out eMailXml);
                        break;
                    case "EMAILBACKGROUNDXMLDECRYPT":
                        if (!bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out eMailXmlDecrypt);
                        break;
                    case "DEALEREMAIL":
                        DealereMailAddress = rwInfo.Value;
                        break;
                    case "DEALEREMAILINTERACTIVE":
                        if (bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out DealereMail);
                        break;
                    case "DEALEREMAILBACKGROUND":
                        if (!bBackground) break;
                        Boolean.TryParse(rwInfo.Value, out DealereMail);
                        break;
                    case "PRIVACYREQUIRED":
                        Boolean.TryParse(rwInfo.Value, out PrivacyRequired);
                        break;
                    case "PRIVACYOPTIONAL":
                        Boolean.TryParse(rwInfo.Value, out PrivacyOptional);
                        break;
                }
            }
        }

        /// <summary>
        /// All adds stored entries the request lacks and compares the ones it has; OnlyMissing only
        /// adds; OnlyExisting only compares.
        /// </summary>
        public enum FillType { All, OnlyMissing, OnlyExisting }

        /// <summary>
        /// Merges a configuration's stored information rows into User/Info elements. A stored name
        /// missing from the request is added unless the type is OnlyExisting, with its value in
        /// value under All but in oldvalue under OnlyMissing. An existing Info whose value differs
        /// from the stored one gets the stored value as oldvalue, once. UpdateUserInfo later
        /// disables every oldvalue and enables every value. ChangedCustomerInfo reports whether the
        /// client changed or added a watched name. Privacy statement entries are added or removed
        /// as requested.
        /// </summary>
        private void FillUserInfo(string ConfigurationCode, FillType Type, ref XmlNode xCfg, SqlConnection aSQLConn, out bool ChangedCustomerInfo, StringCollection CustomerUserInfo,
            bool AddPrivacyStatements)
        {
            ChangedCustomerInfo = false;
            XmlNode xUser = xCfg.SelectSingleNode("User");
            if (xUser != null)
            {
                if (!String.IsNullOrWhiteSpace(ConfigurationCode))
                {
                    M4GOEBConfigurationsTableAdapters.EB_ConfigurationsInformationsTableAdapter Infoadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsInformationsTableAdapter();
                    Infoadp.Connection = aSQLConn;
                    M4GOEBConfigurations.EB_ConfigurationsInformationsDataTable dtInfo = new M4GOEBConfigurations.EB_ConfigurationsInformationsDataTable();
                    Infoadp.Fill(dtInfo, ConfigurationCode);
                    foreach (M4GOEBConfigurations.EB_ConfigurationsInformationsRow rwInfo in dtInfo)
                    {
                        string sName = string.Empty;
                        string sValue = string.Empty;
                        if (rwInfo.IsNull("Name")) continue;
                        sName = rwInfo.Name;
                        if (!rwInfo.IsNull("Value"))
                        {
                            sValue = rwInfo.Value;
                        }
                        bool bAdded = false;
                        // The name is matched by an XPath built from the stored name, so the match
                        // is exact and case-sensitive.
                        XmlNode xInfo = xCfg.SelectSingleNode("User/Info[@name='" + sName + "']");
                        if (xInfo == null && Type != FillType.OnlyExisting)
                        {
                            xInfo = xUser.OwnerDocument.CreateElement("Info");
                            xUser.AppendChild(xInfo);
                            XmlAttribute xNewAttribute1 = xInfo.OwnerDocument.CreateAttribute("name");
                            xNewAttribute1.Value = sName;
                            xInfo.Attributes.Append(xNewAttribute1);
                            bAdded = true;
                        }
                        if (xInfo != null)
                        {
                            if (bAdded || Type != FillType.OnlyMissing)
                            {
                                string sOldValue = string.Empty;
                                if (xInfo.Attributes != null && xInfo.Attributes["value"] != null && !String.IsNullOrWhiteSpace(xInfo.Attributes["value"].Value))
                                {
                                    sOldValue = xInfo.Attributes["value"].Value;
                                }
                                // A null stored Value and a blank client value both end up as
                                // empty strings, so they count as equal. Example: client CITY=ROME
                                // and stored CITY=MILAN under All add oldvalue="MILAN". A second
                                // merge on the same node adds nothing, because oldvalue already
                                // exists.
                                if (bAdded || sOldValue != sValue && (xInfo.Attributes == null || xInfo.Attributes["oldvalue"] == null))
                                {
                                    XmlAttribute xNewAttribute = xInfo.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "value" : "oldvalue");
                                    xNewAttribute.Value = sValue;
                                    xInfo.Attributes.Append(xNewAttribute);
                                    if (CustomerUserInfo != null && xNewAttribute.Name == "oldvalue" && CustomerUserInfo.Contains(sName))
                                    {
                                        ChangedCustomerInfo = true;
                                    }
                                }
                            }
                        }
                        // Every stored name is struck from the watch list, changed or not, so the
                        // loop below sees only watched names the database does not have.
                        if (CustomerUserInfo != null)
                        {
                            CustomerUserInfo.Remove(sName);
                        }
                    }
                }
                if (CustomerUserInfo != null)
                {
                    // A watched name that the database lacks but the request carries counts as a
                    // change. Example: the watch list holds COMPANY, the database has no COMPANY
                    // row, and the client sends one, so ChangedCustomerInfo becomes true.
                    while (!ChangedCustomerInfo && CustomerUserInfo.Count > 0)
                    {
                        if (xCfg.SelectSingleNode("User/Info[@name='" + CustomerUserInfo[0] + "']") != null)
                        {
                            ChangedCustomerInfo = true;
                        }
                        else
                        {
                            CustomerUserInfo.RemoveAt(0);
                        }
                    }
                }
                // Both statement entries get the current resource text as oldvalue. Appending an
                // attribute whose name the element already has replaces the old one, so repeated
                // calls keep a single oldvalue.
                if (AddPrivacyStatements)
                {
                    XmlNode xInfo = xCfg.SelectSingleNode("User/Info[@name='PRIVACYREQUIREDSTATEMENT']");
                    if (xInfo == null)
                    {
                        xInfo = xUser.OwnerDocument.CreateElement("Info");
                        xUser.AppendChild(xInfo);
                        XmlAttribute xNewAttribute = xInfo.OwnerDocument.CreateAttribute("name");
                        xNewAttribute.Value = "PRIVACYREQUIREDSTATEMENT";
                        xInfo.Attributes.Append(xNewAttribute);
                    }
                    if (xInfo != null)
                    {
                        XmlAttribute xNewAttribute = xInfo.OwnerDocument.CreateAttribute("oldvalue");
                        xNewAttribute.Value = Properties.Resources.PrivacyRequiredStatement;
                        xInfo.Attributes.Append(xNewAttribute);
                    }
                    xInfo = xCfg.SelectSingleNode("User/Info[@name='PRIVACYOPTIONALSTATEMENT']");
                    if (xInfo == null)
                    {
                        xInfo = xUser.OwnerDocument.CreateElement("Info");
                        xUser.AppendChild(xInfo);
                        XmlAttribute xNewAttribute = xInfo.OwnerDocument.CreateAttribute("name");
                        xNewAttribute.Value = "PRIVACYOPTIONALSTATEMENT";
                        xInfo.Attributes.Append(xNewAttribute);
                    }
                    if (xInfo != null)
                    {
                        XmlAttribute xNewAttribute = xInfo.OwnerDocument.CreateAttribute("oldvalue");
                        xNewAttribute.Value = Properties.Resources.PrivacyOptionalStatement;
                        xInfo.Attributes.Append(xNewAttribute);
                    }
                }
                else
                {
                    // When statements are not requested, any copies sent by the client are
                    // removed, so they reach neither the reply nor UpdateUserInfo.
                    XmlNode xInfo = xUser.SelectSingleNode("Info[@name='PRIVACYREQUIREDSTATEMENT']");
                    if (xInfo != null)
                    {
                        xUser.RemoveChild(xInfo);
                    }
                    xInfo = xUser.SelectSingleNode("Info[@name='PRIVACYOPTIONALSTATEMENT']");
                    if (xInfo != null)
                    {
                        xUser.RemoveChild(xInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Same merge for Hosts/Address, keyed by name plus MAC. It tracks host, instance, IP and
        /// DNS suffix, each with an old* twin. Stored rows without a host name or MAC are skipped.
        /// A newly added Address gets the stored HostGUID as ID when there is one. With
        /// RemoveMultipleCurrent, current addresses the database already knows are kept and every
        /// other current one is removed.
        /// </summary>
        private void FillHostAddresses(string ConfigurationCode, FillType Type, bool RemoveMultipleCurrent, ref XmlNode xCfg, SqlConnection aSQLConn)
        {
            XmlNode xHosts = xCfg.SelectSingleNode("Hosts");
            if (xHosts != null)
            {
                bool bMultipleCurrent = false;
                M4GOEBConfigurationsTableAdapters.EB_ConfigurationsHostsTableAdapter Hostadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsHostsTableAdapter();
                Hostadp.Connection = aSQLConn;
                M4GOEBConfigurations.EB_ConfigurationsHostsDataTable dtHosts = new M4GOEBConfigurations.EB_ConfigurationsHostsDataTable();
                Hostadp.Fill(dtHosts, ConfigurationCode);
                foreach (M4GOEBConfigurations.EB_ConfigurationsHostsRow rwHost in dtHosts)
                {
                    string sHostName = string.Empty;
                    string sMACAddress = string.Empty;
                    string sM4GOhost = string.Empty;
                    string sM4GOinstance = string.Empty;
                    string sIPAddress = string.Empty;
                    string sDNSsuffix = string.Empty;
                    if (rwHost.IsNull("HostName") || rwHost.IsNull("MACAddress")) continue;
                    sHostName = rwHost.HostName;
                    sMACAddress = rwHost.MACAddress;
                    if (!rwHost.IsNull("M4GOHost"))
                    {
                        sM4GOhost = rwHost.M4GOHost;
                    }
                    if (!rwHost.IsNull("M4GOInstance"))
                    {
                        sM4GOinstance = rwHost.M4GOInstance;
                    }
                    if (!rwHost.IsNull("IPAddress"))
                    {
                        sIPAddress = rwHost.IPAddress;
                    }
                    if (!rwHost.IsNull("DNSSuffix"))
                    {
                        sDNSsuffix = rwHost.DNSSuffix;
                    }
                    bool bAdded = false;
                    XmlNode xAddress = xCfg.SelectSingleNode("Hosts/Address[@name='" + sHostName + "' and @MAC='" + sMACAddress + "']");
                    if (xAddress != null)
                    {
                        // A saved marker left from an earlier pass is cleared before deciding
                        // again, so only matches found in this pass protect an address.
                        if (xAddress.Attributes["saved"] != null)
                        {
                            xAddress.Attributes.Remove(xAddress.Attributes["saved"]);
                        }
                        if (RemoveMultipleCurrent)
                        {
                            bool bCurrent = false;
                            if (xAddress.Attributes != null && xAddress.Attributes["current"] != null &&
                                Boolean.TryParse(xAddress.Attributes["current"].Value, out bCurrent) &&
                                bCurrent)
                            {
                                if (xAddress.Attributes["saved"] == null)
                                {
                                    XmlAttribute xNewAttribute2 = xAddress.OwnerDocument.CreateAttribute("saved");
                                    xAddress.Attributes.Append(xNewAttribute2);
                                }
                                if (xAddress.Attributes["saved"] != null)
                                {
                                    xAddress.Attributes["saved"].Value = Boolean.TrueString;
                                    bMultipleCurrent = true;
                                }
                            }
                        }
                    }
                    if (xAddress == null && Type != FillType.OnlyExisting)
                    {
                        xAddress = xHosts.OwnerDocument.CreateElement("Address");
                        xHosts.AppendChild(xAddress);
                        if (!rwHost.IsNull("HostGUID") && !String.IsNullOrWhiteSpace(rwHost.HostGUID))
                        {
                            XmlAttribute xNewAttribute1 = xAddress.OwnerDocument.CreateAttribute("ID");
                            xNewAttribute1.Value = rwHost.HostGUID;
                            xAddress.Attributes.Append(xNewAttribute1);
                        }
                        XmlAttribute xNewAttribute2 = xAddress.OwnerDocument.CreateAttribute("name");
                        xNewAttribute2.Value = sHostName;
                        xAddress.Attributes.Append(xNewAttribute2);
                        XmlAttribute xNewAttribute3 = xAddress.OwnerDocument.CreateAttribute("MAC");
                        xNewAttribute3.Value = sMACAddress;
                        xAddress.Attributes.Append(xNewAttribute3);
                        bAdded = true;
                    }
                    if (xAddress != null)
                    {
                        if (bAdded || Type != FillType.OnlyMissing)
                        {
                            string sOldValue = string.Empty;
                            if (xAddress.Attributes != null && xAddress.Attributes["M4host"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["M4host"].Value))
                            {
                                sOldValue = xAddress.Attributes["M4host"].Value;
                            }
                            if (bAdded || sOldValue != sM4GOhost && (xAddress.Attributes == null || xAddress.Attributes["oldM4host"] == null))
                            {
                                XmlAttribute xNewAttribute = xAddress.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "M4host" : "oldM4host");
                                xNewAttribute.Value = sM4GOhost;
                                xAddress.Attributes.Append(xNewAttribute);
                            }
                            sOldValue = string.Empty;
                            if (xAddress.Attributes != null && xAddress.Attributes["M4instance"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["M4instance"].Value))
                            {
                                sOldValue = xAddress.Attributes["M4instance"].Value;
                            }
                            if (bAdded || sOldValue != sM4GOinstance && (xAddress.Attributes == null || xAddress.Attributes["oldM4instance"] == null))
                            {
                                XmlAttribute xNewAttribute = xAddress.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "M4instance" : "oldM4instance");
                                xNewAttribute.Value = sM4GOinstance;
                                xAddress.Attributes.Append(xNewAttribute);
                            }
                            sOldValue = string.Empty;
                            if (xAddress.Attributes != null && xAddress.Attributes["IP"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["IP"].Value))
                            {
                                sOldValue = xAddress.Attributes["IP"].Value;
                            }
                            if (bAdded || sOldValue != sIPAddress && (xAddress.Attributes == null || xAddress.Attributes["oldIP"] == null))
                            {
                                XmlAttribute xNewAttribute = xAddress.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "IP" : "oldIP");
                                xNewAttribute.Value = sIPAddress;
                                xAddress.Attributes.Append(xNewAttribute);
                            }
                            sOldValue = string.Empty;
                            if (xAddress.Attributes != null && xAddress.Attributes["DNSsuffix"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["DNSsuffix"].Value))
                            {
                                sOldValue = xAddress.Attributes["DNSsuffix"].Value;
                            }
                            if (bAdded || sOldValue != sDNSsuffix && (xAddress.Attributes == null || xAddress.Attributes["oldDNSsuffix"] == null))
                            {
                                XmlAttribute xNewAttribute = xAddress.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "DNSsuffix" : "oldDNSsuffix");
                                xNewAttribute.Value = sDNSsuffix;
                                xAddress.Attributes.Append(xNewAttribute);
                            }
                        }
                    }
                }

                // Runs only when at least one current address matched a stored row. Example: the
                // client sends two current addresses and only the first has a stored name-and-MAC
                // row. The first keeps saved=True and the second is removed; had neither matched,
                // both would stay. The saved attribute stays on the kept elements.
                if (RemoveMultipleCurrent && bMultipleCurrent)
                {
                    for (int i = 0; i < xHosts.ChildNodes.Count; i++)
                    {
                        XmlNode xRemove = xHosts.ChildNodes[i];
                        if (xRemove.NodeType == XmlNodeType.Element && xRemove.Name == "Address" && xRemove.Attributes != null)
                        {
                            bool bCurrent = false;
                            if (xRemove.Attributes["current"] != null && Boolean.TryParse(xRemove.Attributes["current"].Value, out bCurrent) &&
                                bCurrent && (xRemove.Attributes["saved"] == null || Boolean.TryParse(xRemove.Attributes["saved"].Value, out bCurrent) && !bCurrent))
                            {
                                xHosts.RemoveChild(xRemove);
                                // ChildNodes is live, so the index steps back after a removal to
                                // avoid skipping the next sibling.
                                i--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same merge for Companies/Database, keyed by server (stored DBServer) plus company
        /// (stored Name). It tracks database name, company name, tax ID and fiscal code, each with
        /// an old* twin, and a new element gets CompanyGUID as ID. The local named xHosts holds the
        /// Companies node.
        /// </summary>
        private void FillCompanyDatabases(string ConfigurationCode, FillType Type, ref XmlNode xCfg, SqlConnection aSQLConn)
        {
            XmlNode xHosts = xCfg.SelectSingleNode("Companies");
            if (xHosts != null)
            {
                M4GOEBConfigurationsTableAdapters.EB_ConfigurationsCompaniesTableAdapter Companyadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsCompaniesTableAdapter();
                Companyadp.Connection = aSQLConn;
                M4GOEBConfigurations.EB_ConfigurationsCompaniesDataTable dtCompanies = new M4GOEBConfigurations.EB_ConfigurationsCompaniesDataTable();
                Companyadp.Fill(dtCompanies, ConfigurationCode);
                foreach (M4GOEBConfigurations.EB_ConfigurationsCompaniesRow rwCompany in dtCompanies)
                {
                    string sCompany = string.Empty;
                    string sName = string.Empty;
                    string sDatabase = string.Empty;
                    string sCompanyName = string.Empty;
                    string sTaxIdNumber = string.Empty;
                    string sFiscalCode = string.Empty;
                    if (rwCompany.IsNull("DBServer") || rwCompany.IsNull("Name")) continue;
                    sCompany = rwCompany.DBServer;
                    sName = rwCompany.Name;
                    if (!rwCompany.IsNull("DBName"))
                    {
                        sDatabase = rwCompany.DBName;
                    }
                    if (!rwCompany.IsNull("CompanyName"))
                    {
                        sCompanyName = rwCompany.CompanyName;
                    }
                    if (!rwCompany.IsNull("TaxIdNumber"))
                    {
                        sTaxIdNumber = rwCompany.TaxIdNumber;
                    }
                    if (!rwCompany.IsNull("FiscalCode"))
                    {
                        sFiscalCode = rwCompany.FiscalCode;
                    }
                    bool bAdded = false;
                    XmlNode xCompany = xCfg.SelectSingleNode("Companies/Database[@server='" + sCompany + "' and @company='" + sName + "']");
                    if (xCompany == null && Type != FillType.OnlyExisting)
                    {
                        xCompany = xCfg.OwnerDocument.CreateElement("Database");
                        xHosts.AppendChild(xCompany);
                        if (!rwCompany.IsNull("CompanyGUID") && !String.IsNullOrWhiteSpace(rwCompany.CompanyGUID))
                        {
                            XmlAttribute xNewAttribute1 = xCfg.OwnerDocument.CreateAttribute("ID");
                            xNewAttribute1.Value = rwCompany.CompanyGUID;
                            xCompany.Attributes.Append(xNewAttribute1);
                        }
                        XmlAttribute xNewAttribute2 = xCfg.OwnerDocument.CreateAttribute("server");
                        xNewAttribute2.Value = sCompany;
                        xCompany.Attributes.Append(xNewAttribute2);
                        XmlAttribute xNewAttribute3 = xCfg.OwnerDocument.CreateAttribute("company");
                        xNewAttribute3.Value = sName;
                        xCompany.Attributes.Append(xNewAttribute3);
                        bAdded = true;
                    }
                    if (xCompany != null)
                    {
                        if (bAdded || Type != FillType.OnlyMissing)
                        {
                            string sOldValue = string.Empty;
                            if (xCompany.Attributes != null && xCompany.Attributes["name"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["name"].Value))
                            {
                                sOldValue = xCompany.Attributes["name"].Value;
                            }
                            if (bAdded || sOldValue != sDatabase && (xCompany.Attributes == null || xCompany.Attributes["oldname"] == null))
                            {
                                XmlAttribute xNewAttribute = xCfg.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "name" : "oldname");
                                xNewAttribute.Value = sDatabase;
                                xCompany.Attributes.Append(xNewAttribute);
                            }
                            sOldValue = string.Empty;
                            if (xCompany.Attributes != null && xCompany.Attributes["companyname"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["companyname"].Value))
                            {
                                sOldValue = xCompany.Attributes["companyname"].Value;
                            }
                            if (bAdded || sOldValue != sCompanyName && (xCompany.Attributes == null || xCompany.Attributes["oldcompanyname"] == null))
                            {
                                XmlAttribute xNewAttribute = xCfg.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "companyname" : "oldcompanyname");
                                xNewAttribute.Value = sCompanyName;
                                xCompany.Attributes.Append(xNewAttribute);
                            }
                            sOldValue = string.Empty;
                            if (xCompany.Attributes != null && xCompany.Attributes["taxidnumber"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["taxidnumber"].Value))
                            {
                                sOldValue = xCompany.Attributes["taxidnumber"].Value;
                            }
                            if (bAdded || sOldValue != sTaxIdNumber && (xCompany.Attributes == null || xCompany.Attributes["oldtaxidnumber"] == null))
                            {
                                XmlAttribute xNewAttribute = xCfg.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "taxidnumber" : "oldtaxidnumber");
                                xNewAttribute.Value = sTaxIdNumber;
                                xCompany.Attributes.Append(xNewAttribute);
                            }
                            sOldValue = string.Empty;
                            if (xCompany.Attributes != null && xCompany.Attributes["fiscalcode"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["fiscalcode"].Value))
                            {
                                sOldValue = xCompany.Attributes["fiscalcode"].Value;
                            }
                            if (bAdded || sOldValue != sFiscalCode && (xCompany.Attributes == null || xCompany.Attributes["oldfiscalcode"] == null))
                            {
                                XmlAttribute xNewAttribute = xCfg.OwnerDocument.CreateAttribute(bAdded && Type != FillType.OnlyMissing ? "fiscalcode" : "oldfiscalcode");
                                xNewAttribute.Value = sFiscalCode;
                                xCompany.Attributes.Append(xNewAttribute);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only lookup for a client. It decrypts the request and checks that it has user info,
        /// addresses, companies and valid serials. It then finds the stored configuration, merges
        /// stored data into the request, and annotates the root with code, NFS, newConfiguration,
        /// maxHosts, maxCompanies and disabled. The whole node goes back encrypted as the response
        /// text. Nothing is written to the database.
        /// </summary>
        public void GetConfiguration(ref XmlDocument xmlResponse, String Request, String Token, ref OrderedDictionary cacheTokens)
        {
            if (IsRequestAllowed(true))
            {
                XmlNode xCfg = DecryptRequest(Request, Token, ref cacheTokens);
                if (xCfg != null)
                {
                    SqlConnection SQLConn = NewSQLConnection(false);
                    if (SQLConn != null)
                    {
                        SQLConn.Open();
                        bool bNewConfig = false;
                        Boolean Disabled = false;
                        Int16 MaxHosts = 0;
                        Int16 MaxCompanies = 0;
                        string sConfigurationCode = string.Empty;
                        string sDisabled = string.Empty;
                        XmlNodeList xCfgInfos = xCfg.SelectNodes("User/Info");
                        XmlNodeList xCfgHosts = xCfg.SelectNodes("Hosts/Address");
                        XmlNodeList xCfgCompanies = xCfg.SelectNodes("Companies/Database");
                        Boolean bNFS = false;
                        string[] aSerials = null;
                        if (xCfgInfos != null && xCfgInfos.Count > 0 &&
                            xCfgHosts != null && xCfgHosts.Count > 0 &&
                            xCfgCompanies != null && xCfgCompanies.Count > 0 &&
                            GetSerials(ref xCfg, out aSerials, out bNFS) && aSerials != null && aSerials.Length > 0)
                        {
                            sConfigurationCode = GetConfigurationCode(aSerials, bNFS, out bNewConfig, out MaxHosts, out MaxCompanies, out Disabled, out sDisabled, SQLConn);
                            if (bNewConfig || !string.IsNullOrWhiteSpace(sConfigurationCode))
                            {
                                bool Dummy;
                                // When the code is empty, as for a brand-new configuration,
                                // FillUserInfo adds nothing from the database and only attaches
                                // the privacy statements. Hosts and companies are merged only for
                                // an existing configuration.
                                FillUserInfo(sConfigurationCode, FillType.All, ref xCfg, SQLConn, out Dummy, null, true);
                                if (!bNewConfig)
                                {
                                    FillHostAddresses(sConfigurationCode, FillType.All, true, ref xCfg, SQLConn);
                                    FillCompanyDatabases(sConfigurationCode, FillType.All, ref xCfg, SQLConn);
                                }
                            }
                            else
                            {
                                ReportError(Properties.Resources.cfgInvalid, 780);
                            }
                        }
                        else
                        {
                            ReportError(Properties.Resources.cfgInvalid, 780);
                        }
                        SQLConn.Close();
                        // Annotation and encryption still run after cfgInvalid was logged, so an
                        // invalid request gets an encrypted reply with no code or limits. Zero
                        // limits and false flags are left out.
                        if (!string.IsNullOrWhiteSpace(sConfigurationCode))
                        {
                            XmlAttribute xmlAttribute2 = xCfg.OwnerDocument.CreateAttribute("code");
                            xmlAttribute2.Value = sConfigurationCode;
                            xCfg.Attributes.Append(xmlAttribute2);
                        }
                        if (bNFS)
                        {
                            XmlAttribute xmlAttribute2 = xCfg.OwnerDocument.CreateAttribute("NFS");
                            xmlAttribute2.Value = Boolean.TrueString;
                            xCfg.Attributes.Append(xmlAttribute2);
                        }
                        if (bNewConfig)
                        {
                            XmlAttribute xmlAttribute2 = xCfg.OwnerDocument.CreateAttribute("newConfiguration");
                            xmlAttribute2.Value = bNewConfig.ToString();
                            xCfg.Attributes.Append(xmlAttribute2);
                        }
                        if (MaxHosts != 0)
                        {
                            XmlAttribute xmlAttribute2 = xCfg.OwnerDocument.CreateAttribute("maxHosts");
                            xmlAttribute2.Value = MaxHosts.ToString();
                            xCfg.Attributes.Append(xmlAttribute2);
                        }
                        if (MaxCompanies != 0)
                        {
                            XmlAttribute xmlAttribute2 = xCfg.OwnerDocument.CreateAttribute("maxCompanies");
                            xmlAttribute2.Value = MaxCompanies.ToString();
                            xCfg.Attributes.Append(xmlAttribute2);
                        }
                        if (Disabled)
                        {
                            XmlAttribute xmlAttribute2 = xCfg.OwnerDocument.CreateAttribute("disabled");
                            if (String.IsNullOrWhiteSpace(sDisabled))
                            {
                                StringBuilder sbDisable = new StringBuilder(200);
                                sbDisable.AppendFormat(Properties.Resources.cfgDisabled, sConfigurationCode);
                                xmlAttribute2.Value = sbDisable.ToString();
                            }
                            else
                            {
                                xmlAttribute2.Value = sDisabled;
                            }
                            xCfg.Attributes.Append(xmlAttribute2);
                        }
                        xmlResponse.DocumentElement.InnerText = EncryptNode(xCfg, Token, ref cacheTokens);
                    }
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }

        /// <summary>
        /// Attaches every serial that has no configuration yet to ConfigurationCode and stamps
        /// PingDate and TBModified; serials already attached elsewhere are left untouched. The
        /// timestamp goes into the SQL text in the invariant "s" pattern, which has no fractional
        /// seconds.
        /// </summary>
        private void UpdateSerials(String ConfigurationCode, DateTime TBModified, String[] aSerials, SqlConnection aSQLConn, SqlTransaction aSQLTrans)
        {
            string sQry = "UPDATE [dbo].[EB_Serials] SET [ConfigurationGUID]=@ConfigurationGUID, " +
                        "[PingDate]='" + TBModified.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "', " +
                        "[TBModified]='" + TBModified.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "', " +
                        "[TBModifiedID]=-1 " +
                        "WHERE ISNULL([ConfigurationGUID],'')='' AND [Serial] IN (";
            SqlCommand sqlCmd = new SqlCommand(string.Empty, aSQLConn, aSQLTrans);
            sqlCmd.Parameters.AddWithValue("@ConfigurationGUID", ConfigurationCode);
            bool bFirst = true;
            int iSerial = 0;
            foreach (string Serial in aSerials)
            {
                if (!bFirst)
                {
                    sQry += ",";
                }
                else
                {
                    bFirst = false;
                }
                string sParam = "@Serial" + iSerial++;
                sQry += sParam;
                sqlCmd.Parameters.AddWithValue(sParam, Serial);
            }
            sQry += ")";
            sqlCmd.CommandText = sQry;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// For each named Info, an oldvalue row is disabled first, then a value row is pinged. If
        /// no row was pinged, the value must be enabled with exactly one row affected. A failure
        /// logs 781 and returns false at once, leaving earlier changes to the caller's transaction.
        /// Info elements with neither attribute are ignored.
        /// </summary>
        private bool UpdateUserInfo(String ConfigurationCode, DateTime TBModified, XmlNodeList UserInfo, SqlConnection aSQLConn, SqlTransaction aSQLTrans)
        {
            foreach (XmlNode xInfo in UserInfo)
            {
                if (xInfo.Attributes != null && xInfo.Attributes["name"] != null && !String.IsNullOrWhiteSpace(xInfo.Attributes["name"].Value))
                {
                    string sName = xInfo.Attributes["name"].Value;
                    M4GOEBConfigurationsTableAdapters.EB_ConfigurationsInformationsTableAdapter Infoadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsInformationsTableAdapter();
                    Infoadp.Connection = aSQLConn;
                    Infoadp.Transaction = aSQLTrans;
                    if (xInfo.Attributes["oldvalue"] != null)
                    {
                        string oldvalue = xInfo.Attributes["oldvalue"].Value;
                        Infoadp.Disable(TBModified, ConfigurationCode, sName, oldvalue);
                    }
                    if (xInfo.Attributes["value"] != null)
                    {
                        string newvalue = xInfo.Attributes["value"].Value;
                        if (Infoadp.Ping(TBModified, ConfigurationCode, sName, newvalue) == 0 &&
                            Infoadp.Enable(ConfigurationCode, TBModified, sName, newvalue) != 1)
                        {
                            ReportError("Unable to enable or ping user info", 781);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same pattern for addresses, with host codes added. A stored address keeps its ID. A new
        /// current address reuses the code given to an earlier current one, so several network
        /// cards of the reporting machine share one host code. Any other new address gets a fresh
        /// upper-case GUID. Old* attributes trigger a disable, with unchanged fields filled from
        /// their current values. Returns false with 782 on a failed ping or enable, or when no
        /// address is current.
        /// </summary>
        private bool UpdateHostAddresses(String ConfigurationCode, DateTime TBModified, XmlNodeList HostAddresses, out String CurrentHost, SqlConnection aSQLConn, SqlTransaction aSQLTrans)
        {
            CurrentHost = string.Empty;
            foreach (XmlNode xAddress in HostAddresses)
            {
                if (xAddress.Attributes != null && xAddress.Attributes["name"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["name"].Value) &&
                    xAddress.Attributes["MAC"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["MAC"].Value))
                {
                    string sName = xAddress.Attributes["name"].Value;
                    string sMAC = xAddress.Attributes["MAC"].Value;
                    M4GOEBConfigurationsTableAdapters.EB_ConfigurationsHostsTableAdapter Hostadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsHostsTableAdapter();
                    Hostadp.Connection = aSQLConn;
                    Hostadp.Transaction = aSQLTrans;
                    String HostCode = Hostadp.GetID(ConfigurationCode, sName, sMAC);
                    if (xAddress.Attributes["oldM4host"] != null || xAddress.Attributes["oldM4instance"] != null || xAddress.Attributes["oldIP"] != null || xAddress.Attributes["oldDNSsuffix"] != null)
                    {
                        string oldm4host = string.Empty;
                        if (xAddress.Attributes["oldM4host"] != null)
                        {
                            oldm4host = xAddress.Attributes["oldM4host"].Value;
                        }
                        else if (xAddress.Attributes["M4host"] != null)
                        {
                            oldm4host = xAddress.Attributes["M4host"].Value;
                        }
                        string oldm4instance = string.Empty;
                        if (xAddress.Attributes["oldM4instance"] != null)
                        {
                            oldm4instance = xAddress.Attributes["oldM4instance"].Value;
                        }
                        else if (xAddress.Attributes["M4instance"] != null)
                        {
                            oldm4instance = xAddress.Attributes["M4instance"].Value;
                        }
                        string oldIP = string.Empty;
                        if (xAddress.Attributes["oldIP"] != null)
                        {
                            oldIP = xAddress.Attributes["oldIP"].Value;
                        }
                        else if (xAddress.Attributes["IP"] != null)
                        {
                            oldIP = xAddress.Attributes["IP"].Value;
                        }
                        string oldDNSsuffix = string.Empty;
                        if (xAddress.Attributes["oldDNSsuffix"] != null)
                        {
                            oldDNSsuffix = xAddress.Attributes["oldDNSsuffix"].Value;
                        }
                        else if (xAddress.Attributes["DNSsuffix"] != null)
                        {
                            oldDNSsuffix = xAddress.Attributes["DNSsuffix"].Value;
                        }
                        Hostadp.Disable(TBModified, ConfigurationCode, sName, sMAC, oldm4host, oldm4instance, oldIP, oldDNSsuffix);
                    }
                    // An address missing any of the four current attributes is only disabled (if
                    // it has old* attributes) and never pinged or enabled. An OnlyMissing merge
                    // produces exactly such elements for stored addresses the client no longer
                    // reports.
                    if (xAddress.Attributes["M4host"] != null && xAddress.Attributes["M4instance"] != null && xAddress.Attributes["IP"] != null && xAddress.Attributes["DNSsuffix"] != null)
                    {
                        bool bCurrent = false;
                        if (xAddress.Attributes["current"] != null)
                        {
                            Boolean.TryParse(xAddress.Attributes["current"].Value, out bCurrent);
                        }
                        // Example: two current addresses, neither stored. The first gets a new
                        // GUID G and sets CurrentHost to G. The second finds no stored ID, sees
                        // CurrentHost G and reuses it. CurrentHost ends up holding the last
                        // current address's code.
                        if (string.IsNullOrWhiteSpace(HostCode))
                        {
                            if (bCurrent && !string.IsNullOrWhiteSpace(CurrentHost))
                            {
                                HostCode = CurrentHost;
                            }
                            else
                            {
                                HostCode = Guid.NewGuid().ToString().ToUpper();
                            }
                        }
                        if (bCurrent)
                        {
                            CurrentHost = HostCode;
                        }
                        string newm4host = xAddress.Attributes["M4host"].Value;
                        string newm4instance = xAddress.Attributes["M4instance"].Value;
                        string newIP = xAddress.Attributes["IP"].Value;
                        string newDNSsuffix = xAddress.Attributes["DNSsuffix"].Value;
                        if (Hostadp.Ping(TBModified, (bCurrent ? CurrentHost : ""), HostCode, ConfigurationCode, sName, sMAC, newm4host, newm4instance, newIP, newDNSsuffix) == 0 &&
                            Hostadp.Enable(ConfigurationCode, TBModified, sName, sMAC, newm4host, newm4instance, newIP, newDNSsuffix, HostCode) != 1)
                        {
                            ReportError("Unable to enable or ping host address", 782);
                            return false;
                        }
                    }
                }
            }
            if (String.IsNullOrWhiteSpace(CurrentHost))
            {
                ReportError(Properties.Resources.noCurrentHost, 782);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Companies counterpart of UpdateHostAddresses: the key is server plus company, current
        /// entries share IDs the same way, errors use 783, and at least one current database is
        /// required.
        /// </summary>
        private bool UpdateCompanyDatabases(String ConfigurationCode, DateTime TBModified, XmlNodeList Companies, out String CurrentCompany, SqlConnection aSQLConn, SqlTransaction aSQLTrans)
        {
            CurrentCompany = string.Empty;
            foreach (XmlNode xCompany in Companies)
            {
                if (xCompany.Attributes != null && xCompany.Attributes["server"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["server"].Value) &&
                    xCompany.Attributes["company"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["company"].Value))
                {
                    string sServer = xCompany.Attributes["server"].Value;
                    string sCompany = xCompany.Attributes["company"].Value;
                    M4GOEBConfigurationsTableAdapters.EB_ConfigurationsCompaniesTableAdapter Companyadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsCompaniesTableAdapter();
                    Companyadp.Connection = aSQLConn;
                    Companyadp.Transaction = aSQLTrans;
                    String CompanyCode = Companyadp.GetID(ConfigurationCode, sServer, sCompany);
                    if (xCompany.Attributes["oldname"] != null || xCompany.Attributes["oldcompanyname"] != null || xCompany.Attributes["oldtaxidnumber"] != null || xCompany.Attributes["oldfiscalcode"] != null)
                    {
                        string oldname = string.Empty;
                        if (xCompany.Attributes["oldname"] != null)
                        {
                            oldname = xCompany.Attributes["oldname"].Value;
                        }
                        else if (xCompany.Attributes["name"] != null)
                        {
                            oldname = xCompany.Attributes["name"].Value;
                        }
                        string oldcompanyname = string.Empty;
                        if (xCompany.Attributes["oldcompanyname"] != null)
                        {
                            oldcompanyname = xCompany.Attributes["oldcompanyname"].Value;
                        }
                        else if (xCompany.Attributes["companyname"] != null)
                        {
                            oldcompanyname = xCompany.Attributes["companyname"].Value;
                        }
                        string oldtaxidnumber = string.Empty;
                        if (xCompany.Attributes["oldtaxidnumber"] != null)
                        {
                            oldtaxidnumber = xCompany.Attributes["oldtaxidnumber"].Value;
                        }
                        else if (xCompany.Attributes["taxidnumber"] != null)
                        {
                            oldtaxidnumber = xCompany.Attributes["taxidnumber"].Value;
                        }
                        string oldfiscalcode = string.Empty;
                        if (xCompany.Attributes["oldfiscalcode"] != null)
                        {
                            oldfiscalcode = xCompany.Attributes["oldfiscalcode"].Value;
                        }
                        else if (xCompany.Attributes["fiscalcode"] != null)
                        {
                            oldfiscalcode = xCompany.Attributes["fiscalcode"].Value;
                        }
                        Companyadp.Disable(TBModified, ConfigurationCode, sServer, sCompany, oldname, oldcompanyname, oldtaxidnumber, oldfiscalcode);
                    }
                    if (xCompany.Attributes["name"] != null && xCompany.Attributes["companyname"] != null && xCompany.Attributes["taxidnumber"] != null && xCompany.Attributes["fiscalcode"] != null)
                    {
                        bool bCurrent = false;
                        if (xCompany.Attributes["current"] != null)
                        {
                            Boolean.TryParse(xCompany.Attributes["current"].Value, out bCurrent);
                        }
                        if (string.IsNullOrWhiteSpace(CompanyCode))
                        {
                            if (bCurrent && !string.IsNullOrWhiteSpace(CurrentCompany))
                            {
                                CompanyCode = CurrentCompany;
                            }
                            else
                            {
                                CompanyCode = Guid.NewGuid().ToString().ToUpper();
                            }
                        }
                        if (bCurrent)
                        {
                            CurrentCompany = CompanyCode;
                        }
                        string name = xCompany.Attributes["name"].Value;
                        string companyname = xCompany.Attributes["companyname"].Value;
                        string taxidnumber = xCompany.Attributes["taxidnumber"].Value;
                        string fiscalcode = xCompany.Attributes["fiscalcode"].Value;
                        if (Companyadp.Ping(TBModified, (bCurrent ? CurrentCompany : ""), CompanyCode, ConfigurationCode, sServer, sCompany, name, companyname, taxidnumber, fiscalcode) == 0 &&
                            Companyadp.Enable(ConfigurationCode, TBModified, sServer, sCompany, name, companyname, taxidnumber, fiscalcode, CompanyCode) != 1)
                        {
                            ReportError("Unable to enable or ping company database", 783);
                            return false;
                        }
                    }
                }
            }
            if (String.IsNullOrWhiteSpace(CurrentCompany))
            {
                ReportError(Properties.Resources.noCurrentCompany, 783);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates or updates the stored configuration from a client request. After the same checks
        /// as GetConfiguration, it refuses disabled configurations (785) and requests listing more
        /// hosts (786) or companies (787) than allowed; a negative limit means no limit. Otherwise
        /// it writes the configuration, serials, user info, hosts and companies in one transaction.
        /// It then returns the annotated node encrypted and queues a notification mail. Refused
        /// requests get no response text, only logged errors.
        /// </summary>
        public void UpdateConfiguration(ref XmlDocument xmlResponse, String Request, String Token, ref OrderedDictionary cacheTokens)
        {
            if (IsRequestAllowed(true))
            {
                XmlNode xCfg = DecryptRequest(Request, Token, ref cacheTokens);
                if (xCfg != null)
                {
                    SqlConnection SQLConn = NewSQLConnection(false);
                    if (SQLConn != null)
                    {
                        SQLConn.Open();
                        String CfgCode = string.Empty;
                        string CurrentHost = string.Empty;
                        string CurrentCompany = string.Empty;
                        XmlNodeList xCfgInfos = xCfg.SelectNodes("User/Info");
                        XmlNodeList xCfgHosts = xCfg.SelectNodes("Hosts/Address");
                        XmlNodeList xCfgCompanies = xCfg.SelectNodes("Companies/Database");
                        Boolean bNFS = false;
                        string[] aSerials = null;
                        if (xCfgInfos != null && xCfgInfos.Count > 0 &&
                            xCfgHosts != null && xCfgHosts.Count > 0 &&
                            xCfgCompanies != null && xCfgCompanies.Count > 0 &&
                            GetSerials(ref xCfg, out aSerials, out bNFS) && aSerials != null && aSerials.Length > 0)
                        {
                            Int16 MaxHosts = 0;
                            Int16 MaxCompanies = 0;
                            bool bNewConfig = false;
                            bool Disabled = false;
                            string sDisabled = string.Empty;
                            CfgCode = GetConfigurationCode(aSerials, bNFS, out bNewConfig, out MaxHosts, out MaxCompanies, out Disabled, out sDisabled, SQLConn);
                            if (bNewConfig || !string.IsNullOrWhiteSpace(CfgCode))
                            {
                                if (Disabled)
                                {
                                    StringBuilder sbDisable = new StringBuilder(200);
                                    sbDisable.AppendFormat(Properties.Resources.cfgDisabled, CfgCode);
                                    ReportError(sbDisable.ToString(), 785);
                                    CfgCode = string.Empty;
                                }
                                else if (xCfgHosts.Count > MaxHosts && MaxHosts >= 0)
                                {
                                    StringBuilder sbMaxHosts = new StringBuilder(200);
                                    sbMaxHosts.AppendFormat(Properties.Resources.cfgMaxHost, MaxHosts, CfgCode);
                                    ReportError(sbMaxHosts.ToString(), 786);
                                    CfgCode = string.Empty;
                                }
                                else if (xCfgCompanies.Count > MaxCompanies && MaxCompanies >= 0)
                                {
                                    StringBuilder sbMaxCompanies = new StringBuilder(200);
                                    sbMaxCompanies.AppendFormat(Properties.Resources.cfgMaxCompany, MaxCompanies, CfgCode);
                                    ReportError(sbMaxCompanies.ToString(), 787);
                                    CfgCode = string.Empty;
                                }
                                else
                                {
                                    // For an existing configuration, stored entries the client no
                                    // longer lists are added with only old* attributes, so the
                                    // update steps disable them. A new configuration skips this
                                    // because nothing is stored yet.
                                    if (!bNewConfig)
                                    {
                                        bool bDummy;
                                        FillUserInfo(CfgCode, FillType.OnlyMissing, ref xCfg, SQLConn, out bDummy, null, false);
                                        FillHostAddresses(CfgCode, FillType.OnlyMissing, false, ref xCfg, SQLConn);
                                        FillCompanyDatabases(CfgCode, FillType.OnlyMissing, ref xCfg, SQLConn);
                                    }
                                    // Selected again so the update steps also see the elements the
                                    // merge just added.
                                    xCfgInfos = xCfg.SelectNodes("User/Info");
                                    xCfgHosts = xCfg.SelectNodes("Hosts/Address");
                                    xCfgCompanies = xCfg.SelectNodes("Companies/Database");
                                    if (bNewConfig)
                                    {
                                        CfgCode = Guid.NewGuid().ToString().ToUpper();
                                    }
                                    SqlTransaction sqlTrans = SQLConn.BeginTransaction();
                                    M4GOEBConfigurationsTableAdapters.EB_ConfigurationsTableAdapter Configadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsTableAdapter();
                                    Configadp.Connection = SQLConn;
                                    Configadp.Transaction = sqlTrans;
                                    Boolean bOperationOK = true;
                                    DateTime TBModified = DateTime.Now;
                                    // Milliseconds are dropped so that the value written through
                                    // table adapter parameters equals the "s" text UpdateSerials
                                    // puts into its SQL.
                                    TBModified = TBModified.AddMilliseconds(-TBModified.Millisecond);
                                    if (bNewConfig)
                                    {
                                        // A new configuration row is inserted with the NFS flag
                                        // and the limits from GetConfigurationCode; an existing
                                        // one is touched by Ping. Either must affect exactly one
                                        // row, or the transaction is rolled back.
                                        if (Configadp.New(CfgCode, (bNFS ? "1" : "0"), MaxHosts, MaxCompanies, TBModified) != 1)
                                        {
                                            StringBuilder sbNewFailure = new StringBuilder(200);
                                            sbNewFailure.AppendFormat(Properties.Resources.newCfgFailed, CfgCode);
                                            ReportError(sbNewFailure.ToString(), 784);
                                            bOperationOK = false;
                                        }
                                    }
                                    else
                                    {
                                        if (Configadp.Ping(TBModified, CfgCode) != 1)
                                        {
                                            StringBuilder sbUpdateFailure = new StringBuilder(200);
                                            sbUpdateFailure.AppendFormat(Properties.Resources.updateCfgFailed, CfgCode);
                                            ReportError(sbUpdateFailure.ToString(), 784);
                                            bOperationOK = false;
                                        }
                                    }
                                    if (bOperationOK)
                                    {
                                        UpdateSerials(CfgCode, TBModified, aSerials, SQLConn, sqlTrans);
                                        // The && chain stops at the first step that fails.
                                        // UpdateSerials returns no result, so only the three steps
                                        // after it can make bOperationOK false.
                                        bOperationOK = UpdateUserInfo(CfgCode, TBModified, xCfgInfos, SQLConn, sqlTrans) &&
                                                        UpdateHostAddresses(CfgCode, TBModified, xCfgHosts, out CurrentHost, SQLConn, sqlTrans) &&
                                                        UpdateCompanyDatabases(CfgCode, TBModified, xCfgCompanies, out CurrentCompany, SQLConn, sqlTrans);
                                    }
                                    if (bOperationOK)
                                    {
                                        sqlTrans.Commit();
                                        if (!string.IsNullOrWhiteSpace(CfgCode))
                                        {
                                            XmlAttribute xmlAttribute2 = xCfg.OwnerDocument.CreateAttribute("code");
                                            xmlAttribute2.Value = CfgCode;
                                            xCfg.Attributes.Append(xmlAttribute2);
                                        }
                                        if (!string.IsNullOrWhiteSpace(CurrentHost))
                                        {
                                            XmlAttribute xmlAttribute3 = xCfg.OwnerDocument.CreateAttribute("host");
                                            xmlAttribute3.Value = CurrentHost;
                                            xCfg.Attributes.Append(xmlAttribute3);
                                        }
                                        if (!string.IsNullOrWhiteSpace(CurrentCompany))
                                        {
                                            XmlAttribute xmlAttribute4 = xCfg.OwnerDocument.CreateAttribute("company");
                                            xmlAttribute4.Value = CurrentCompany;
                                            xCfg.Attributes.Append(xmlAttribute4);
                                        }

                                        // Mail settings are read after the commit, on the same
                                        // connection, in their interactive form. A mail goes out
                                        // only when the customer copy or the dealer copy is
                                        // switched on.
                                        xmlResponse.DocumentElement.InnerText = EncryptNode(xCfg, Token, ref cacheTokens);
                                        String ReceiverName, CompanyName, sReceiverTo, sReceiverCC;
                                        Boolean bReceiverMail, bReceiverMailXml, bReceiverMailXmlDecrypt, bReceiverDealerCc, bPrivacyRequired, bPrivacyOptional;
                                        GetMailInfo(CfgCode, false, SQLConn, out ReceiverName, out CompanyName, out sReceiverTo, out sReceiverCC, out bReceiverMail, out bReceiverMailXml, out bReceiverMailXmlDecrypt, out bReceiverDealerCc, out bPrivacyRequired, out bPrivacyOptional);
                                        if (bReceiverMail || bReceiverDealerCc)
                                        {
                                            StringBuilder sbMailSubject = new StringBuilder(200);
                                            if (bNFS)
                                            {
                                                sbMailSubject.AppendFormat(Properties.Resources.msUPDATENFS, CfgCode);
                                            }
                                            else
                                            {
                                                sbMailSubject.AppendFormat(Properties.Resources.msUPDATECONFIGURATION, CfgCode);
                                            }
                                            StringBuilder sbMailBody = new StringBuilder(200);
                                            // The greeting uses the company name when there is
                                            // one, otherwise the contact name.
                                            sbMailBody.AppendFormat(Properties.Resources.mo_Dear, (String.IsNullOrWhiteSpace(CompanyName) ? ReceiverName : CompanyName));
                                            sbMailBody.AppendLine();
                                            if (bNFS)
                                            {
                                                sbMailBody.AppendLine(Properties.Resources.moUPDATENFS);
                                            }
                                            else
                                            {
                                                sbMailBody.AppendLine(Properties.Resources.moUPDATECONFIGURATION);
                                            }
                                            sbMailBody.AppendLine();
                                            sbMailBody.AppendLine(Properties.Resources.mo_EULA);
                                            if (bReceiverMailXml)
                                            {
                                                if (bReceiverMailXmlDecrypt)
                                                {
                                                    sbMailBody.AppendLine(Properties.Resources.mo_XmlDecrypt);
                                                }
                                                else
                                                {
                                                    sbMailBody.AppendLine(Properties.Resources.mo_XmlEncrypt);
                                                }
                                            }
                                            sbMailBody.AppendLine();
                                            sbMailBody.AppendLine(Properties.Resources.mo_Privacy);
                                            sbMailBody.AppendLine("1. '" + Properties.Resources.PrivacyRequiredStatement + "'");
                                            if (bPrivacyRequired)
                                            {
                                                sbMailBody.AppendFormat(Properties.Resources.mo_PrivacyOK, "1");
                                            }
                                            else
                                            {
                                                sbMailBody.AppendFormat(Properties.Resources.mo_PrivacyKO, "1");
                                            }
                                            sbMailBody.AppendLine();
                                            sbMailBody.AppendLine("2. '" + Properties.Resources.PrivacyOptionalStatement + "'");
                                            if (bPrivacyOptional)
                                            {
                                                sbMailBody.AppendFormat(Properties.Resources.mo_PrivacyOK, "2");
                                            }
                                            else
                                            {
                                                sbMailBody.AppendFormat(Properties.Resources.mo_PrivacyKO, "2");
                                            }
                                            sbMailBody.AppendLine();
                                            sbMailBody.AppendLine();
                                            sbMailBody.AppendLine(Properties.Resources.mo_Sincerely);
                                            sbMailBody.AppendLine();
                                            sbMailBody.AppendLine();
                                            sbMailBody.AppendLine(Properties.Resources.mo_Disclaim);

                                            K2MailTask oMail = new K2MailTask(this, sbMailSubject.ToString(), sbMailBody.ToString());
                                            // The licence document from a fixed address is
                                            // attached to every mail sent from here.
                                            oMail.AddAttachmentFromURL("https://www.config-service.example/eula/EULA-IT.pdf", "EULA-IT.pdf");
                                            if (bReceiverMailXml)
                                            {
                                                // The file name is "Cfg" plus the current time in
                                                // the "s" pattern without dashes and colons, i.e. 15
                                                // characters in the form yyyyMMddTHHmmss. The
                                                // decrypted variant attaches the node itself; the
                                                // encrypted one attaches the response text under
                                                // "Enc...-<token>.dat".
                                                string fileName = "Cfg" + DateTime.Now.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo).Replace("-", "").Replace(":", "");
                                                if (bReceiverMailXmlDecrypt)
                                                {
                                                    oMail.AddAttachment(xCfg, fileName);
                                                }
                                                else
                                                {
                                                    fileName = "Enc" + fileName + "-" + Token + ".dat";
                                                    oMail.AddAttachment(xmlResponse.DocumentElement.InnerText, fileName);
                                                }
                                            }
                                            if (bReceiverMail)
                                            {
                                                oMail.AddReceiversTo(sReceiverTo);
                                            }
                                            if (bReceiverDealerCc)
                                            {
                                                oMail.AddReceiversCC(sReceiverCC);
                                            }
                                            // Sending runs on a thread-pool task that is not
                                            // awaited, so the response returns without waiting and
                                            // the task's result is not observed here.
                                            Task<Boolean>.Factory.StartNew(oMail.SendEmail);
                                        }
                                    }
                                    else
                                    {
                                        sqlTrans.Rollback();
                                    }
                                }
                            }
                            else
                            {
                                ReportError(Properties.Resources.cfgInvalid, 780);
                            }
                        }
                        else
                        {
                            ReportError(Properties.Resources.cfgInvalid, 780);
                        }
                        SQLConn.Close();
                    }
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }

        /// <summary>
        /// Picks an expiry a random number of hours after now, between MinH and MaxH, then moves it
        /// into a weekday working window. Saturday gets +2 days and Sunday +1, both landing on
        /// Monday. Before 09:00 moves up to 09:00, after 17:00 moves back to 17:00, and between
        /// 12:00 and 14:00 moves to 14:00. Time shifts stay on the same day, so the result never
        /// falls on a weekend. Example: Friday 16:00 plus 30 hours is Saturday 22:00, then Monday
        /// 22:00, then Monday 17:00.
        /// </summary>
        private DateTime GetNewExpiry(Double MinH, Double MaxH, Random r)
        {
            double dbl = r.NextDouble() * (MaxH - MinH) + MinH;
            DateTime dtRet = DateTime.Now.AddHours(dbl);
            if (dtRet.DayOfWeek == DayOfWeek.Sunday)
            {
                dtRet = dtRet.AddDays(1);
            }
            else if (dtRet.DayOfWeek == DayOfWeek.Saturday)
            {
                dtRet = dtRet.AddDays(2);
            }
            if (dtRet.TimeOfDay < new TimeSpan(9, 0, 0))
            {
                dtRet = dtRet.Add(new TimeSpan(9, 0, 0) - dtRet.TimeOfDay);
            }
            else if (dtRet.TimeOfDay > new TimeSpan(17, 0, 0))
            {
                dtRet = dtRet.Subtract(dtRet.TimeOfDay - new TimeSpan(17, 0, 0));
            }
            else if (dtRet.TimeOfDay > new TimeSpan(12, 0, 0) && dtRet.TimeOfDay < new TimeSpan(14, 0, 0))
            {
                dtRet = dtRet.Add(new TimeSpan(14, 0, 0) - dtRet.TimeOfDay);
            }
            return dtRet;
        }

        /// <summary>
        /// Stamps the serials already attached to ConfigurationID. Returns true only when the
        /// update touched exactly as many rows as there are serials. A serial attached elsewhere or
        /// not attached at all, or a serial listed twice (one row counted against two entries),
        /// makes it false.
        /// </summary>
        private bool PingSerials(String ConfigurationID, DateTime TBModified, String[] aSerials, SqlConnection aSQLConn, SqlTransaction aSQLTrans)
        {
            string sQry = "UPDATE [dbo].[EB_Serials] SET " +
                        "[PingDate]='" + TBModified.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "', " +
                        "[TBModified]='" + TBModified.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "', " +
                        "[TBModifiedID]=-1 " +
                        "WHERE ISNULL([ConfigurationGUID],'')=@ConfigurationGUID AND [Serial] IN (";
            SqlCommand sqlCmd = new SqlCommand(string.Empty, aSQLConn, aSQLTrans);
            sqlCmd.Parameters.AddWithValue("@ConfigurationGUID", ConfigurationID);
            bool bFirst = true;
            int iSerial = 0;
            foreach (string Serial in aSerials)
            {
                if (!bFirst)
                {
                    sQry += ",";
                }
                else
                {
                    bFirst = false;
                }
                string sParam = "@Serial" + iSerial++;
                sQry += sParam;
                sqlCmd.Parameters.AddWithValue(sParam, Serial);
            }
            sQry += ")";
            sqlCmd.CommandText = sQry;
            return sqlCmd.ExecuteNonQuery() == aSerials.Length;
        }

        /// <summary>
        /// Checks each address that carries an ID against the stored host with the same name and
        /// MAC. When the ID matches, old values are disabled (exactly one row) and current values
        /// pinged; if the ping touched nothing, they are enabled, which is allowed only after a
        /// disable. A ping touching nothing with no prior disable fails. Addresses without an ID
        /// are skipped, and one with an ID but no name or MAC fails with hostInvalid. Any failure
        /// logs 788 and returns false.
        /// </summary>
        private bool VerifyHostAddresses(String ConfigurationID, DateTime TBModified, XmlNodeList Addresses, SqlConnection aSQLConn, SqlTransaction aSQLTrans)
        {
            foreach (XmlNode xAddress in Addresses)
            {
                if (xAddress.Attributes != null && xAddress.Attributes["ID"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["ID"].Value))
                {
                    string sID = xAddress.Attributes["ID"].Value;
                    if (xAddress.Attributes["name"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["name"].Value) &&
                        xAddress.Attributes["MAC"] != null && !String.IsNullOrWhiteSpace(xAddress.Attributes["MAC"].Value))
                    {
                        string sName = xAddress.Attributes["name"].Value;
                        string sMAC = xAddress.Attributes["MAC"].Value;
                        M4GOEBConfigurationsTableAdapters.EB_ConfigurationsHostsTableAdapter Hostadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsHostsTableAdapter();
                        Hostadp.Connection = aSQLConn;
                        Hostadp.Transaction = aSQLTrans;
                        if (Hostadp.GetID(ConfigurationID, sName, sMAC) == sID)
                        {
                            bool bDisable = false;
                            if (xAddress.Attributes["oldM4host"] != null || xAddress.Attributes["oldM4instance"] != null || xAddress.Attributes["oldIP"] != null || xAddress.Attributes["oldDNSsuffix"] != null)
                            {
                                string oldm4host = string.Empty;
                                if (xAddress.Attributes["oldM4host"] != null)
                                {
                                    oldm4host = xAddress.Attributes["oldM4host"].Value;
                                }
                                else if (xAddress.Attributes["M4host"] != null)
                                {
                                    oldm4host = xAddress.Attributes["M4host"].Value;
                                }
                                string oldm4instance = string.Empty;
                                if (xAddress.Attributes["oldM4instance"] != null)
                                {
                                    oldm4instance = xAddress.Attributes["oldM4instance"].Value;
                                }
                                else if (xAddress.Attributes["M4instance"] != null)
                                {
                                    oldm4instance = xAddress.Attributes["M4instance"].Value;
                                }
                                string oldIP = string.Empty;
                                if (xAddress.Attributes["oldIP"] != null)
                                {
                                    oldIP = xAddress.Attributes["oldIP"].Value;
                                }
                                else if (xAddress.Attributes["IP"] != null)
                                {
                                    oldIP = xAddress.Attributes["IP"].Value;
                                }
                                string oldDNSsuffix = string.Empty;
                                if (xAddress.Attributes["oldDNSsuffix"] != null)
                                {
                                    oldDNSsuffix = xAddress.Attributes["oldDNSsuffix"].Value;
                                }
                                else if (xAddress.Attributes["DNSsuffix"] != null)
                                {
                                    oldDNSsuffix = xAddress.Attributes["DNSsuffix"].Value;
                                }
                                if (Hostadp.Disable(TBModified, ConfigurationID, sName, sMAC, oldm4host, oldm4instance, oldIP, oldDNSsuffix) != 1)
                                {
                                    ReportError("Unable to disable host address", 788);
                                    return false;
                                }
                                bDisable = true;
                            }
                            if (xAddress.Attributes["M4host"] != null && xAddress.Attributes["M4instance"] != null && xAddress.Attributes["IP"] != null && xAddress.Attributes["DNSsuffix"] != null)
                            {
                                string sM4GOhost = xAddress.Attributes["M4host"].Value;
                                string sM4GOinstance = xAddress.Attributes["M4instance"].Value;
                                string sIP = xAddress.Attributes["IP"].Value;
                                string sDNSsuffix = xAddress.Attributes["DNSsuffix"].Value;
                                if (Hostadp.Ping(TBModified, "", sID, ConfigurationID, sName, sMAC, sM4GOhost, sM4GOinstance, sIP, sDNSsuffix) == 0 &&
                                    (!bDisable || Hostadp.Enable(ConfigurationID, TBModified, sName, sMAC, sM4GOhost, sM4GOinstance, sIP, sDNSsuffix, sID) != 1))
                                {
                                    ReportError("Unable to enable or ping host address", 788);
                                    return false;
                                }
                            }
                        }
                        else if (Addresses.Count == 1 || !string.IsNullOrEmpty(Hostadp.GetID(ConfigurationID, sName, sMAC)))
                        {
                            ReportError(Properties.Resources.hostIDInvalid, 788);
                            return false;
                        }
                    }
                    else
                    {
                        ReportError(Properties.Resources.hostInvalid, 788);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Companies counterpart of VerifyHostAddresses, using code 789, except that a mismatched
        /// ID always fails.
        /// </summary>
        private bool VerifyCompanyDatabases(String ConfigurationID, DateTime TBModified, XmlNodeList Companies, SqlConnection aSQLConn, SqlTransaction aSQLTrans)
        {
            foreach (XmlNode xCompany in Companies)
            {
                if (xCompany.Attributes != null && xCompany.Attributes["ID"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["ID"].Value))
                {
                    string sID = xCompany.Attributes["ID"].Value;
                    if (xCompany.Attributes["server"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["server"].Value) &&
                        xCompany.Attributes["company"] != null && !String.IsNullOrWhiteSpace(xCompany.Attributes["company"].Value))
                    {
                        string sServer = xCompany.Attributes["server"].Value;
                        string sCompany = xCompany.Attributes["company"].Value;
                        M4GOEBConfigurationsTableAdapters.EB_ConfigurationsCompaniesTableAdapter Companyadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsCompaniesTableAdapter();
                        Companyadp.Connection = aSQLConn;
                        Companyadp.Transaction = aSQLTrans;
                        if (Companyadp.GetID(ConfigurationID, sServer, sCompany) == sID)
                        {
                            bool bDisable = false;
                            if (xCompany.Attributes["oldname"] != null || xCompany.Attributes["oldcompanyname"] != null || xCompany.Attributes["oldtaxidnumber"] != null || xCompany.Attributes["oldfiscalcode"] != null)
                            {
                                string oldname = string.Empty;
                                if (xCompany.Attributes["oldname"] != null)
                                {
                                    oldname = xCompany.Attributes["oldname"].Value;
                                }
                                else if (xCompany.Attributes["name"] != null)
                                {
                                    oldname = xCompany.Attributes["name"].Value;
                                }
                                string oldcompanyname = string.Empty;
                                if (xCompany.Attributes["oldcompanyname"] != null)
                                {
                                    oldcompanyname = xCompany.Attributes["oldcompanyname"].Value;
                                }
                                else if (xCompany.Attributes["companyname"] != null)
                                {
                                    oldcompanyname = xCompany.Attributes["companyname"].Value;
                                }
                                string oldtaxidnumber = string.Empty;
                                if (xCompany.Attributes["oldtaxidnumber"] != null)
                                {
                                    oldtaxidnumber = xCompany.Attributes["oldtaxidnumber"].Value;
                                }
                                else if (xCompany.Attributes["taxidnumber"] != null)
                                {
                                    oldtaxidnumber = xCompany.Attributes["taxidnumber"].Value;
                                }
                                string oldfiscalcode = string.Empty;
                                if (xCompany.Attributes["oldfiscalcode"] != null)
                                {
                                    oldfiscalcode = xCompany.Attributes["oldfiscalcode"].Value;
                                }
                                else if (xCompany.Attributes["fiscalcode"] != null)
                                {
                                    oldfiscalcode = xCompany.Attributes["fiscalcode"].Value;
                                }
                                if (Companyadp.Disable(TBModified, ConfigurationID, sServer, sCompany, oldname, oldcompanyname, oldtaxidnumber, oldfiscalcode) != 1)
                                {
                                    ReportError("Unable to disable company database", 789);
                                    return false;
                                }
                                bDisable = true;
                            }
                            if (xCompany.Attributes["name"] != null && xCompany.Attributes["companyname"] != null && xCompany.Attributes["taxidnumber"] != null && xCompany.Attributes["fiscalcode"] != null)
                            {
                                string name = xCompany.Attributes["name"].Value;
                                string companyname = xCompany.Attributes["companyname"].Value;
                                string taxidnumber = xCompany.Attributes["taxidnumber"].Value;
                                string fiscalcode = xCompany.Attributes["fiscalcode"].Value;
                                if (Companyadp.Ping(TBModified, "", sID, ConfigurationID, sServer, sCompany, name, companyname, taxidnumber, fiscalcode) == 0 &&
                                    (!bDisable || Companyadp.Enable(ConfigurationID, TBModified, sServer, sCompany, name, companyname, taxidnumber, fiscalcode, sID) != 1))
                                {
                                    ReportError("Unable to enable or ping company database", 789);
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            ReportError(Properties.Resources.comapnyIDInvalid, 789);
                            return false;
                        }
                    }
                    else
                    {
                        ReportError(Properties.Resources.comapnyInvalid, 789);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Periodic verification of an existing configuration. The request root's ID must equal the
        /// code GetConfigurationCode finds for its serials, and the configuration must not be new;
        /// otherwise nothing is added to the response. The request is merged with all stored data
        /// while COMPANY, FISCALCODE, VATNUMBER and COUNTRY are watched for changes. Verified is
        /// true only if none changed, the configuration is enabled, the counts fit the limits and
        /// every database step succeeds. Only the Configuration element is encrypted into the
        /// response.
        /// </summary>
        public void VerifyConfiguration(ref XmlDocument xmlResponse, String Request, String Token, ref OrderedDictionary cacheTokens)
        {
            if (IsRequestAllowed(true))
            {
                XmlNode xCfg = DecryptRequest(Request, Token, ref cacheTokens);
                if (xCfg != null && xCfg.Attributes != null && xCfg.Attributes["ID"] != null && !String.IsNullOrWhiteSpace(xCfg.Attributes["ID"].Value))
                {
                    String ConfigurationID = xCfg.Attributes["ID"].Value;
                    XmlNodeList xCfgInfos = xCfg.SelectNodes("User/Info");
                    XmlNodeList xCfgHosts = xCfg.SelectNodes("Hosts/Address");
                    XmlNodeList xCfgCompanies = xCfg.SelectNodes("Companies/Database");
                    Boolean bNFS = false;
                    string[] aSerials = null;
                    if (xCfgInfos != null && xCfgInfos.Count > 0 &&
                        xCfgHosts != null && xCfgHosts.Count > 0 &&
                        xCfgCompanies != null && xCfgCompanies.Count > 0 &&
                        GetSerials(ref xCfg, out aSerials, out bNFS) && aSerials != null && aSerials.Length > 0)
                    {
                        SqlConnection SQLConn = NewSQLConnection(false);
                        if (SQLConn != null)
                        {
                            SQLConn.Open();
                            Int16 MaxHosts = 0;
                            Int16 MaxCompanies = 0;
                            bool bNewConfig = false;
                            bool Disabled = false;
                            string sDisabled = string.Empty;
                            if (GetConfigurationCode(aSerials, bNFS, out bNewConfig, out MaxHosts, out MaxCompanies, out Disabled, out sDisabled, SQLConn) == ConfigurationID && !bNewConfig)
                            {
                                bool bChangedCustomerInfo;
                                FillUserInfo(ConfigurationID, FillType.All, ref xCfg, SQLConn, out bChangedCustomerInfo, new StringCollection { "COMPANY", "FISCALCODE", "VATNUMBER", "COUNTRY" }, false);
                                FillHostAddresses(ConfigurationID, FillType.All, true, ref xCfg, SQLConn);
                                FillCompanyDatabases(ConfigurationID, FillType.All, ref xCfg, SQLConn);
                                xCfgInfos = xCfg.SelectNodes("User/Info");
                                xCfgHosts = xCfg.SelectNodes("Hosts/Address");
                                xCfgCompanies = xCfg.SelectNodes("Companies/Database");
                                bool bOK = false;
                                DateTime TBModified = DateTime.Now;
                                TBModified = TBModified.AddMilliseconds(-TBModified.Millisecond);
                                DateTime Expiry = TBModified;
                                if (!bChangedCustomerInfo && !Disabled)
                                {
                                    // Unlike in UpdateConfiguration, these counts are taken after
                                    // the merge, so they include stored entries the client did not
                                    // send. A negative limit means unlimited.
                                    if (xCfgHosts.Count <= MaxHosts || MaxHosts < 0)
                                    {
                                        if (xCfgCompanies.Count <= MaxCompanies || MaxCompanies < 0)
                                        {
                                            SqlTransaction sqlTrans = SQLConn.BeginTransaction();
                                            M4GOEBConfigurationsTableAdapters.EB_ConfigurationsTableAdapter Configadp = new M4GOEBConfigurationsTableAdapters.EB_ConfigurationsTableAdapter();
                                            Configadp.Connection = SQLConn;
                                            Configadp.Transaction = sqlTrans;
                                            bOK = PingSerials(ConfigurationID, TBModified, aSerials, SQLConn, sqlTrans) &&
                                                  UpdateUserInfo(ConfigurationID, TBModified, xCfgInfos, SQLConn, sqlTrans) &&
                                                  VerifyHostAddresses(ConfigurationID, TBModified, xCfgHosts, SQLConn, sqlTrans) &&
                                                  VerifyCompanyDatabases(ConfigurationID, TBModified, xCfgCompanies, SQLConn, sqlTrans);
                                            // The next expiry comes from the configuration row's
                                            // validity range in hours. Without a row it stays at
                                            // TBModified.
                                            M4GOEBConfigurations.EB_ConfigurationsDataTable dtCfg = Configadp.GetData(ConfigurationID);
                                            Random r = new Random();
                                            if (dtCfg.Count > 0)
                                            {
                                                Expiry = GetNewExpiry(dtCfg[0].ConfigurationValidityMinH, dtCfg[0].ConfigurationValidityMaxH, r);
                                            }
                                            sqlTrans.Commit();
                                        }
                                    }
                                }
                                // Verified, Expiry and Disabled use the same attribute names that
                                // DoCheckConfiguration reads from a decrypted reply. Expiry is
                                // added only when verified, and Disabled only when the
                                // configuration is disabled.
                                XmlElement xNode2 = xmlResponse.CreateElement("Configuration");
                                xmlResponse.DocumentElement.AppendChild(xNode2);
                                XmlAttribute xmlAttribute2 = xmlResponse.CreateAttribute("Verified");
                                xNode2.Attributes.Append(xmlAttribute2);
                                xmlAttribute2.Value = bOK.ToString();
                                if (bOK)
                                {
                                    XmlAttribute xmlAttribute3 = xmlResponse.CreateAttribute("Expiry");
                                    xNode2.Attributes.Append(xmlAttribute3);
                                    xmlAttribute3.Value = Expiry.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                }
                                else if (Disabled)
                                {
                                    XmlAttribute xmlAttribute3 = xmlResponse.CreateAttribute("Disabled");
                                    xNode2.Attributes.Append(xmlAttribute3);
                                    if (String.IsNullOrWhiteSpace(sDisabled))
                                    {
                                        StringBuilder sbDisable = new StringBuilder(200);
                                        sbDisable.AppendFormat(Properties.Resources.cfgDisabled, ConfigurationID);
                                        xmlAttribute3.Value = sbDisable.ToString();
                                    }
                                    else
                                    {
                                        xmlAttribute3.Value = sDisabled;
                                    }
                                }
                                xmlResponse.DocumentElement.InnerText = EncryptNode(xNode2, Token, ref cacheTokens);
                                String ReceiverName, CompanyName, sReceiverTo, sReceiverCC;
                                Boolean bReceiverMail, bReceiverMailXml, bReceiverMailXmlDecrypt, bReceiverDealerCc, bPrivacyRequired, bPrivacyOptional;
                                // Background mail settings apply here, so no mail is sent by
                                // default unless the configuration switches it on.
                                GetMailInfo(ConfigurationID, true, SQLConn, out ReceiverName, out CompanyName, out sReceiverTo, out sReceiverCC, out bReceiverMail, out bReceiverMailXml, out bReceiverMailXmlDecrypt, out bReceiverDealerCc, out bPrivacyRequired, out bPrivacyOptional);
                                if (bReceiverMail || bReceiverDealerCc)
                                {
                                    StringBuilder sbMailSubject = new StringBuilder(200);
                                    if (!bOK)
                                    {
                                        sbMailSubject.Append(Properties.Resources.msPING_Failed + " ");
                                    }
                                    if (bNFS)
                                    {
                                        sbMailSubject.AppendFormat(Properties.Resources.msPINGNFS, ConfigurationID);
                                    }
                                    else
                                    {
                                        sbMailSubject.AppendFormat(Properties.Resources.msPINGCONFIGURATION, ConfigurationID, CompanyName);
                                    }
                                    StringBuilder sbMailBody = new StringBuilder(200);
                                    sbMailBody.AppendFormat(Properties.Resources.mo_Dear, (String.IsNullOrWhiteSpace(CompanyName) ? ReceiverName : CompanyName));
                                    sbMailBody.AppendLine();
                                    if (bNFS)
                                    {
                                        sbMailBody.AppendLine(Properties.Resources.moPINGNFS);
                                    }
                                    else
                                    {
                                        sbMailBody.AppendLine(Properties.Resources.moPINGCONFIGURATION);
                                    }
                                    if (!bOK)
                                    {
                                        sbMailBody.AppendLine();
                                        sbMailBody.AppendLine(Properties.Resources.moPING_Failed);
                                    }
                                    if (bReceiverMailXml)
                                    {
                                        sbMailBody.AppendLine();
                                        if (bReceiverMailXmlDecrypt)
                                        {
                                            sbMailBody.AppendLine(Properties.Resources.mo_XmlDecrypt);
                                        }
                                        else
                                        {
                                            sbMailBody.AppendLine(Properties.Resources.mo_XmlEncrypt);
                                        }
                                    }
                                    sbMailBody.AppendLine();
                                    sbMailBody.AppendLine(Properties.Resources.mo_Sincerely);

                                    K2MailTask oMail = new K2MailTask(this, sbMailSubject.ToString(), sbMailBody.ToString());
                                    if (bReceiverMailXml)
                                    {
                                        // Unlike UpdateConfiguration, the encrypted attachment is
                                        // the whole merged request encrypted again. The response
                                        // text holds only the Configuration element.
                                        string fileName = "Cfg" + DateTime.Now.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo).Replace("-", "").Replace(":", "");
                                        if (bReceiverMailXmlDecrypt)
                                        {
                                            oMail.AddAttachment(xCfg, fileName);
                                        }
                                        else
                                        {
                                            fileName = "Enc" + fileName + "-" + Token + ".dat";
                                            oMail.AddAttachment(EncryptNode(xCfg, Token, ref cacheTokens), fileName);
                                        }
                                    }
                                    if (bReceiverMail)
                                    {
                                        oMail.AddReceiversTo(sReceiverTo);
                                    }
                                    if (bReceiverDealerCc)
                                    {
                                        oMail.AddReceiversCC(sReceiverCC);
                                    }
                                    Task<Boolean>.Factory.StartNew(oMail.SendEmail);
                                }
                            }
                            SQLConn.Close();
                        }
                    }
                }
            }
            // Error management
            AddWebLogToXml(ref xmlResponse);
        }

        #endregion

        #endregion

        #region Remote settings

        /// <summary>
        /// Defaults are 5 minutes and async on. A malformed value parses to 0 or false.
        /// </summary>
        public void GetRemoteSettings(out int K2ServerRemoteConfigTimeoutMinutes, out bool K2ServerRemoteConfigAsync, String sUseConfigFile = null)
        {
            Int32.TryParse(GetApplicationSetting("K2ServerRemoteConfigTimeoutMinutes", false, "5", sUseConfigFile), out K2ServerRemoteConfigTimeoutMinutes);
            Boolean.TryParse(GetApplicationSetting("K2ServerRemoteConfigAsync", false, "True", sUseConfigFile), out K2ServerRemoteConfigAsync);
        }

        public void SetRemoteSettings(int K2ServerRemoteConfigTimeoutMinutes, bool K2ServerRemoteConfigAsync, String sUseConfigFile = null)
        {
            SetApplicationSetting("K2ServerRemoteConfigTimeoutMinutes", K2ServerRemoteConfigTimeoutMinutes.ToString(), false, sUseConfigFile);
            SetApplicationSetting("K2ServerRemoteConfigAsync", K2ServerRemoteConfigAsync.ToString(), false, sUseConfigFile);
        }

        #endregion

        #region SOAP client

        /// <summary>
        /// Builds a SOAP client for the remote configuration service with no transport security and
        /// a send timeout from K2ServerRemoteConfigTimeoutMinutes. The endpoint comes from
        /// m_RemoteWS, which is fetched once from the descriptor. Any exception while building the
        /// client is logged as 794 and gives null.
        /// </summary>
        protected K2ServerRemoteConfig.RemoteConfigSoapClient SOAP_GetK2ServerRemoteConfig()
        {
            System.ServiceModel.BasicHttpBinding myBinding = new System.ServiceModel.BasicHttpBinding();
            myBinding.Name = "RemoteConfigSoap";
            myBinding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
            myBinding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.None;
            int iRemoteHours = 0;
            Int32 iRemoteMinutes;
            // A value that fails to parse or is below 1 becomes 10, unlike the default of 5 used
            // when the setting is absent. Values above 60 are split into hours and minutes: 150
            // gives 2 h 30 min. A value of 60 stays 60 minutes, which TimeSpan normalises to one
            // hour.
            if (!Int32.TryParse(GetApplicationSetting("K2ServerRemoteConfigTimeoutMinutes", false, "5", null), out iRemoteMinutes) || iRemoteMinutes < 1)
            {
                iRemoteMinutes = 10;
            }
            if (iRemoteMinutes > 60)
            {
                iRemoteHours = iRemoteMinutes / 60;
                iRemoteMinutes = iRemoteMinutes % 60;
            }
            myBinding.SendTimeout = new TimeSpan(iRemoteHours, iRemoteMinutes, 0);
            myBinding.MaxReceivedMessageSize = int.MaxValue;
            myBinding.BypassProxyOnLocal = true;
            try
            {
                if (String.IsNullOrWhiteSpace(m_RemoteWS))
                {
                    XmlDocument xcfgfile = GetWSConfigurationFrom2C();
                    if (xcfgfile != null && xcfgfile.DocumentElement != null && xcfgfile.DocumentElement.Name == "Config" && xcfgfile.DocumentElement.Attributes != null && xcfgfile.DocumentElement.Attributes["RemoteWS"] != null)
                    {
                        m_RemoteWS = xcfgfile.DocumentElement.Attributes["RemoteWS"].Value;
                    }
                }
                System.ServiceModel.EndpointAddress myEndpoint =
                    new System.ServiceModel.EndpointAddress(m_RemoteWS);
                K2ServerRemoteConfig.RemoteConfigSoapClient myClient =
                        new K2ServerRemoteConfig.RemoteConfigSoapClient(myBinding, myEndpoint);
                return myClient;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                ReportException(ex, 794);
            }
            catch (System.AggregateException ex)
            {
                ReportException(ex, 794);
            }
            catch (Exception ex)
            {
                ReportException(ex, 794);
            }
            return null;
        }

        /// <summary>
        /// Fetches a token with the async or sync client, chosen by K2ServerRemoteConfigAsync
        /// (default True; a malformed value selects sync). Returns the reply's token attribute, or
        /// an empty string when there is no reply or no attribute; ExecuteService treats that as
        /// offline.
        /// </summary>
        public string SOAP_GetToken(String Request)
        {
            Boolean bAsync = false;
            Boolean.TryParse(GetApplicationSetting("K2ServerRemoteConfigAsync", false, "True", null), out bAsync);
            XElement xToken;
            if (bAsync)
            {
                xToken = SOAPAsync_GetToken(Request);
            }
            else
            {
                xToken = SOAPSync_GetToken(Request);
            }
            if (xToken != null && xToken.Attribute("token") != null)
            {
                return xToken.Attribute("token").Value;
            }
            return "";
        }

        /// <summary>
        /// Any failure, including a null client, gives null; exceptions are logged as 794.
        /// </summary>
        private XElement SOAPSync_GetToken(String Request)
        {
            K2ServerRemoteConfig.RemoteConfigSoapClient client = SOAP_GetK2ServerRemoteConfig();
            if (client != null)
            {
                try
                {
                    return client.GetToken(Request);
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    ReportException(ex, 794);
                }
                catch (System.AggregateException ex)
                {
                    ReportException(ex, 794);
                }
                catch (Exception ex)
                {
                    ReportException(ex, 794);
                }
            }
            return null;
        }

        /// <summary>
        /// Waits on the task, so the caller blocks just as on the sync path; only the client method
        /// differs. A faulted call surfaces as an AggregateException from Wait and is logged as
        /// 794.
        /// </summary>
        private XElement SOAPAsync_GetToken(String Request)
        {
            K2ServerRemoteConfig.RemoteConfigSoapClient client = SOAP_GetK2ServerRemoteConfig();
            if (client != null)
            {
                try
                {
                    Task<K2ServerRemoteConfig.GetTokenResponse> oTask = client.GetTokenAsync(Request);
                    oTask.Wait();
                    if (oTask.IsCompleted)
                    {
                        return oTask.Result.Body.GetTokenResult;
                    }
                    else
                    {
                        ReportTaskNotCompleted(oTask, "SOAPAsync_GetToken", 794);
                    }
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    ReportException(ex, 794);
                }
                catch (System.AggregateException ex)
                {
                    ReportException(ex, 794);
                }
                catch (Exception ex)
                {
                    ReportException(ex, 794);
                }
            }
            return null;
        }

        /// <summary>
        /// Same async or sync switch for verification. Null means the call could not be made or
        /// failed, and DoCheckConfiguration handles that as offline.
        /// </summary>
        public XElement SOAP_VerifyConfiguration(string Request, string Token)
        {
            Boolean bAsync = false;
            Boolean.TryParse(GetApplicationSetting("K2ServerRemoteConfigAsync", false, "True", null), out bAsync);
            if (bAsync)
            {
                return SOAPAsync_VerifyConfiguration(Request, Token);
            }
            else
            {
                return SOAPSync_VerifyConfiguration(Request, Token);
            }
        }

        private XElement SOAPSync_VerifyConfiguration(string Request, string Token)
        {
            K2ServerRemoteConfig.RemoteConfigSoapClient client = SOAP_GetK2ServerRemoteConfig();
            if (client != null)
            {
                try
                {
                    return client.VerifyConfiguration(Request, Token);
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    ReportException(ex, 794);
                }
                catch (System.AggregateException ex)
                {
                    ReportException(ex, 794);
                }
                catch (Exception ex)
                {
                    ReportException(ex, 794);
                }
            }
            return null;
        }

        /// <summary>
        /// Same blocking pattern as SOAPAsync_GetToken, returning the VerifyConfiguration result
        /// element or null.
        /// </summary>
        private XElement SOAPAsync_VerifyConfiguration(string Request, string Token)
        {
            K2ServerRemoteConfig.RemoteConfigSoapClient client = SOAP_GetK2ServerRemoteConfig();
            if (client != null)
            {
                try
                {
                    Task<K2ServerRemoteConfig.VerifyConfigurationResponse> oTask = client.VerifyConfigurationAsync(Request, Token);
                    oTask.Wait();
                    if (oTask.IsCompleted)
                    {
                        return oTask.Result.Body.VerifyConfigurationResult;
                    }
                    else
                    {
                        ReportTaskNotCompleted(oTask, "SOAPAsync_VerifyConfiguration", 794);
                    }
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    ReportException(ex, 794);
                }
                catch (System.AggregateException ex)
                {
                    ReportException(ex, 794);
                }
                catch (Exception ex)
                {
                    ReportException(ex, 794);
                }
            }
            return null;
        }

        #endregion
    }
}
