using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using K2Config.K2ServerRemoteConfig;
using K2Service;
using Xunit;

// The tests share the configuration files, the application folders and the SMTP port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace K2.Tests
{
    /// <summary>
    /// K2_Server as run/start.sh serves it on 127.0.0.1:8080, and the tests' own folders.
    /// </summary>
    static class Web
    {
        public const String Server = "http://127.0.0.1:8080/";

        public static String Folder { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        public static String Repo { get { return Path.GetFullPath(Path.Combine(Folder, "../../../../..")); } }

        /// <summary>
        /// K2_Server's folder, where it looks for UserInfo.config and the Licensed.config files on Linux.
        /// </summary>
        public static String AppFolder { get { return Path.Combine(Repo, "K2_Server"); } }

        /// <summary>
        /// Calls a web method of LocalConfig with HTTP POST.
        /// </summary>
        public static XElement Post(String Method, params String[] NamesValues)
        {
            NameValueCollection xValues = new NameValueCollection();
            for (int i = 0; i < NamesValues.Length; i += 2)
            {
                xValues.Add(NamesValues[i], NamesValues[i + 1]);
            }
            using (WebClient xClient = new WebClient())
            {
                return XElement.Parse(Encoding.UTF8.GetString(xClient.UploadValues(Server + "LocalConfig.asmx/" + Method, xValues)));
            }
        }

        /// <summary>
        /// Runs Call in an application domain of its own and gives what it left in the domain's
        /// "Result": a request made in-process (System.Web) takes over the configuration system of
        /// its domain, which the other tests read.
        /// </summary>
        public static XElement InOwnDomain(CrossAppDomainDelegate Call)
        {
            AppDomain xDomain = AppDomain.CreateDomain("K2.Tests.Web", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                xDomain.DoCallBack(Call);
                return XElement.Parse((String)xDomain.GetData("Result"));
            }
            finally
            {
                AppDomain.Unload(xDomain);
            }
        }

        /// <summary>
        /// The codes of the errors and warnings in the response's web log.
        /// </summary>
        public static String Log(XElement Response)
        {
            return String.Join(",", Response.Elements().Where(x => x.Name == "Error" || x.Name == "Warning").Select(x => x.Attribute("code").Value));
        }
    }

    /// <summary>
    /// The EB database of the SQL Server stand-in that run/start.sh starts on 127.0.0.1:1433.
    /// </summary>
    static class Eb
    {
        public const String ConnectionString = "Data Source=127.0.0.1,1433;Initial Catalog=EB;User ID=k2;Password=k2;Pooling=false";

        public static object Scalar(String Sql, params object[] NamesValues)
        {
            using (SqlConnection SQLConn = new SqlConnection(ConnectionString))
            {
                SQLConn.Open();
                SqlCommand sqlCmd = new SqlCommand(Sql, SQLConn);
                for (int i = 0; i < NamesValues.Length; i += 2)
                {
                    sqlCmd.Parameters.AddWithValue((String)NamesValues[i], NamesValues[i + 1]);
                }
                return sqlCmd.ExecuteScalar();
            }
        }

        public static String NewID()
        {
            return Guid.NewGuid().ToString().ToUpper();
        }

        /// <summary>
        /// A configuration in the database: its serial and its EB_Configurations row.
        /// </summary>
        public static void AddConfiguration(String CfgCode, String Serial, short MaxHosts, String IsDisabled)
        {
            Scalar("INSERT INTO [dbo].[EB_Serials] ([Serial], [ConfigurationGUID]) VALUES (@Serial, @Cfg)", "@Serial", Serial, "@Cfg", CfgCode);
            Scalar("INSERT INTO [dbo].[EB_Configurations] ([ConfigurationGUID], [NFS], [MaxHosts], [MaxCompanies], [IsDisabled], [TBCreated], [TBModified]) " +
                   "VALUES (@Cfg, '0', @MaxHosts, 1, @IsDisabled, @Now, @Now)", "@Cfg", CfgCode, "@MaxHosts", MaxHosts, "@IsDisabled", IsDisabled, "@Now", DateTime.Now);
        }

        public static int Count(String Table, String CfgCode, String Where)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [dbo].[" + Table + "] WHERE [ConfigurationGUID]=@Cfg AND " + Where, "@Cfg", CfgCode));
        }
    }

    /// <summary>
    /// RemoteConfig called through the project's own SOAP client: a token, then the request
    /// encrypted with it.
    /// </summary>
    static class Remote
    {
        public static RemoteConfigSoapClient Client()
        {
            return new RemoteConfigSoapClient(new BasicHttpBinding(), new EndpointAddress(Web.Server + "RemoteConfig.asmx"));
        }

        public static String GetToken()
        {
            return Client().GetToken("").Attribute("token").Value;
        }

        /// <summary>
        /// Calls Method with Request; Payload is the response's decrypted text, null without one.
        /// </summary>
        public static XElement Call(String Method, String Request, out XElement Payload)
        {
            String sToken = GetToken();
            String sEncrypted = Crypt.EncryptString(Request, sToken.Replace("-", ""));
            RemoteConfigSoapClient xClient = Client();
            XElement xResponse = Method == "GetConfiguration" ? xClient.GetConfiguration(sEncrypted, sToken) :
                                 Method == "UpdateConfiguration" ? xClient.UpdateConfiguration(sEncrypted, sToken) :
                                 xClient.VerifyConfiguration(sEncrypted, sToken);
            Payload = xResponse.Value.Length == 0 ? null : XElement.Parse(Crypt.DecryptString(xResponse.Value, sToken.Replace("-", "")));
            return xResponse;
        }

        /// <summary>
        /// A configuration request as the agent sends it: the user's infos, one module with Serial,
        /// Hosts addresses (the first current, with HostID) and one current company database;
        /// the IDs are empty while the configuration isn't registered.
        /// </summary>
        public static String Configuration(String ID, String Serial, int Hosts, String IP, String HostID, String CompanyID)
        {
            StringBuilder sbHosts = new StringBuilder();
            for (int i = 0; i < Hosts; i++)
            {
                sbHosts.AppendFormat("<Address ID='{3}' name='HOST{0}' MAC='0000000000{0}' current='{1}' M4host='m4' M4instance='' IP='{2}' DNSsuffix='' />",
                    i, i == 0, IP, i == 0 ? HostID : "");
            }
            return "<Configuration ID='" + ID + "'><User><Info name='NAME' value='ACME' /><Info name='EMAIL' value='acme@localhost' /></User>" +
                   "<Modules><Module name='ResKit2C.Base' serial='" + Serial + "' /></Modules><Hosts>" + sbHosts + "</Hosts>" +
                   "<Companies><Database ID='" + CompanyID + "' server='SRV' company='ACME' current='True' name='ACMEDB' companyname='Acme' taxidnumber='IT1' fiscalcode='FC1' />" +
                   "</Companies></Configuration>";
        }
    }

    /// <summary>
    /// The customer's files that the configuration check reads.
    /// </summary>
    static class Files
    {
        /// <summary>
        /// Writes Configuration.xml sealed as the agent seals it: the SHA-512 of the root element
        /// without its text, encrypted with the program's passphrase, in a CDATA section.
        /// </summary>
        public static String SealedConfiguration(String Folder, String CfgCode, K2ServiceManager Manager)
        {
            XmlDocument xConfig = new XmlDocument();
            xConfig.LoadXml("<Configuration><Code Value='" + CfgCode + "' /><Host Value='HOSTID' M4GOhost='m4' M4GOinstance='' />" +
                            "<Company Value='COMPANYID' DBServer='SRV' Company='ACME' DBName='ACMEDB' CompanyName='Acme' TaxIdNumber='IT1' FiscalCode='FC1' /></Configuration>");
            StringBuilder sbHash = new StringBuilder();
            foreach (byte bHash in new SHA512Managed().ComputeHash(Encoding.ASCII.GetBytes(xConfig.DocumentElement.OuterXml)))
            {
                sbHash.AppendFormat("{0:X2}", bHash);
            }
            xConfig.DocumentElement.AppendChild(xConfig.CreateCDataSection(Manager.EncryptConfigValue(sbHash.ToString())));
            String sFile = Path.Combine(Folder, "Configuration.xml");
            xConfig.Save(sFile);
            return sFile;
        }

        /// <summary>
        /// UserInfo.config and ResKit2C.Licensed.config of the installation, in the application
        /// folder Folder (on Linux, where GetConfig looks for them).
        /// </summary>
        public static void WriteLicence(String Folder, String Serial)
        {
            File.WriteAllText(Path.Combine(Folder, "UserInfo.config"),
                "<UserInfo><Name>Acme</Name><Email>acme@localhost</Email><ActivityCode>123</ActivityCode></UserInfo>");
            File.WriteAllText(Path.Combine(Folder, "ResKit2C.Licensed.config"),
                "<Configuration><Product><SalesModule name='ResKit2C.Base'><Serial>" + Serial + "</Serial></SalesModule></Product></Configuration>");
        }

        public static void DeleteLicence(String Folder)
        {
            File.Delete(Path.Combine(Folder, "UserInfo.config"));
            File.Delete(Path.Combine(Folder, "ResKit2C.Licensed.config"));
        }

        /// <summary>
        /// The mail that the SMTP stand-in of run/start.sh got with Text in it (its log is
        /// $K2_RUN/smtp.log), within 30 seconds; empty without one.
        /// </summary>
        public static String WaitMail(String Text)
        {
            String sLog = Path.Combine(Environment.GetEnvironmentVariable("K2_RUN") ?? "/tmp/k2", "smtp.log");
            for (int i = 0; i < 300; i++)
            {
                using (StreamReader xReader = new StreamReader(new FileStream(sLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    String sMail = xReader.ReadToEnd().Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None).FirstOrDefault(x => x.Contains(Text));
                    if (sMail != null) return sMail;
                }
                Thread.Sleep(100);
            }
            return "";
        }

        public static String NewFolder()
        {
            String sFolder = Path.Combine(Path.GetTempPath(), "k2tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }
    }

    /// <summary>
    /// An SMTP listener on 127.0.0.1:2526, the tests' mailSettings, keeping the mails it gets.
    /// </summary>
    sealed class SmtpListener : IDisposable
    {
        private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 2526);
        private readonly List<String> m_Mails = new List<String>();

        public SmtpListener()
        {
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The first mail received within 30 seconds, null without one.
        /// </summary>
        public String WaitMail()
        {
            for (int i = 0; i < 300; i++)
            {
                lock (m_Mails)
                {
                    if (m_Mails.Count > 0) return m_Mails[0];
                }
                Thread.Sleep(100);
            }
            return null;
        }

        public void Dispose()
        {
            m_Listener.Stop();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient xClient = m_Listener.AcceptTcpClient())
                    {
                        Session(xClient.GetStream());
                    }
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        private void Session(NetworkStream Stream)
        {
            StreamReader xReader = new StreamReader(Stream, Encoding.ASCII);
            StreamWriter xWriter = new StreamWriter(Stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            xWriter.WriteLine("220 localhost");
            StringBuilder sbData = null;
            String sLine;
            while ((sLine = xReader.ReadLine()) != null)
            {
                if (sbData != null)
                {
                    if (sLine != ".")
                    {
                        sbData.AppendLine(sLine);
                        continue;
                    }
                    lock (m_Mails) m_Mails.Add(sbData.ToString());
                    sbData = null;
                }
                else if (sLine.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                {
                    sbData = new StringBuilder();
                    xWriter.WriteLine("354 end with .");
                    continue;
                }
                else if (sLine.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                {
                    xWriter.WriteLine("221 bye");
                    return;
                }
                xWriter.WriteLine("250 OK");
            }
        }
    }
}
