/*
 * Tests the background configuration check: the service host's first tick, the request built from
 * a sealed configuration file, offline and online checks, the office-hours rule and the upgrade of
 * an old service config file. Check performs one round: it gets a token, encrypts the
 * configuration request with that token minus its dashes, and lets DoCheckConfiguration send it
 * and write the verdict. Configuration files come from Files.SealedConfiguration in a new folder,
 * and the tests read the verdict from the attributes of their Code element. Tests that need a
 * licence write it into Web.Folder and remove it in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using K2Config;
using Xunit;

namespace K2.Tests
{
    /// <summary>
    /// The background configuration check: the service host, and the check's steps through their
    /// public methods against the running K2_Server (reached through the config-service stand-in).
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// The service host, with its start and stop reachable.
        /// </summary>
        class Host : K2ConfigService
        {
            /// <summary>
            /// OnStart gets null start arguments.
            /// </summary>
            public void Start() { OnStart(null); }
            public void End() { OnStop(); }
        }

        private static String Events(String Folder)
        {
            // Joins every .log file under Folder, where the event log writes its entries while
            // MONO_EVENTLOG_TYPE points there.
            return String.Concat(Directory.GetFiles(Folder, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        private static XElement Code(String ConfigurationFile)
        {
            // Code is the element whose attributes hold Verified, OffLine and Expiry.
            return XElement.Load(ConfigurationFile).Element("Code");
        }

        /// <summary>
        /// The check of ExecuteService: a token, the request encrypted with it, the verdict.
        /// </summary>
        private static void Check(K2ConfigManager Manager, String ConfigurationFile)
        {
            // Even with an empty argument the token must not be empty.
            String sToken = Manager.SOAP_GetToken("");
            Assert.NotEmpty(sToken);
            // The token is used as the key only after its dashes are removed.
            String sRequest = Manager.Encrypt(Manager.GetConfigurationToBeChecked(ConfigurationFile).DocumentElement.OuterXml, sToken.Replace("-", ""));
            Manager.DoCheckConfiguration(sRequest, sToken, ConfigurationFile, true);
        }

        [Fact]
        public void ServiceHost_FirstTickRunsTheCheck()
        {
            String sEvents = Files.NewFolder();
            // A value of "local:" followed by a folder makes the Mono event log store its entries
            // as files in that folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + sEvents);
            Host xHost = new Host();
            try
            {
                xHost.Start();
                // Polls every 100 ms for at most 600 rounds, about a minute. It stops early once
                // the check logs that no configuration file exists.
                for (int i = 0; i < 600 && !Events(sEvents).Contains("No exists Cfg.file"); i++)
                {
                    Thread.Sleep(100);
                }
                // "Cfg tick" shows that the timer fired. The missing-file message shows that the
                // check ran on that tick.
                Assert.Contains("Cfg tick", Events(sEvents));
                Assert.Contains("No exists Cfg.file", Events(sEvents));
            }
            finally
            {
                // Stops the service and clears the variable so that later tests write to the
                // default event log.
                xHost.End();
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
        }

        [Fact]
        public void GetConfigurationToBeChecked_GivesTheRequestOfTheConfiguration()
        {
            Files.WriteLicence(Web.Folder, "S-TOBECHECKED");
            try
            {
                K2ConfigManager xManager = new K2ConfigManager("K2Config", false, null);
                // The request must carry the configuration ID, the user info, the licensed module
                // with serial S-TOBECHECKED, the company and the host addresses.
                XElement xRequest = XElement.Parse(xManager.GetConfigurationToBeChecked(Files.SealedConfiguration(Files.NewFolder(), "CFG-CHECK", xManager)).OuterXml);
                Assert.Equal("CFG-CHECK", xRequest.Attribute("ID").Value);
                Assert.Equal("ACME", xRequest.Element("User").Elements("Info").Single(x => x.Attribute("name").Value == "NAME").Attribute("value").Value);
                Assert.Equal("S-TOBECHECKED", xRequest.Element("Modules").Element("Module").Attribute("serial").Value);
                Assert.Equal("COMPANYID", xRequest.Element("Companies").Element("Database").Attribute("ID").Value);
                // Each Address present must carry the host ID HOSTID.
                Assert.All(xRequest.Element("Hosts").Elements("Address"), x => Assert.Equal("HOSTID", x.Attribute("ID").Value));
            }
            finally
            {
                Files.DeleteLicence(Web.Folder);
            }
        }

        [Fact]
        public void DoCheckConfiguration_OffLineMarksTheConfigurationAndSealsItAgain()
        {
            K2ConfigManager xManager = new K2ConfigManager("K2Config", false, null);
            String sFile = Files.SealedConfiguration(Files.NewFolder(), "CFG-OFFLINE", xManager);
            // With an empty request and token, the check marks the configuration OffLine True and
            // Verified False and writes it back.
            xManager.DoCheckConfiguration("", "", sFile, true);
            Assert.Equal("True", Code(sFile).Attribute("OffLine").Value);
            Assert.Equal("False", Code(sFile).Attribute("Verified").Value);

            // The check writes only a configuration whose seal verifies: its own seal does.
            File.SetLastWriteTime(sFile, DateTime.Now.AddDays(-1));
            // The file was backdated by a day, so a fresh write time proves that this second check
            // rewrote the file, sealed as it was by the first check.
            xManager.DoCheckConfiguration("", "", sFile, true);
            Assert.True(File.GetLastWriteTime(sFile) > DateTime.Now.AddHours(-1));
        }

        [Fact]
        public void DoCheckConfiguration_WritesTheVerdictOfRemoteConfig()
        {
            String sSerial = "S-" + Eb.NewID();
            Files.WriteLicence(Web.Folder, sSerial);
            try
            {
                K2ConfigManager xManager = new K2ConfigManager("K2Config", false, null);
                // The EB database does not know this configuration ID, and the check deletes the
                // file.
                String sUnknown = Files.SealedConfiguration(Files.NewFolder(), Eb.NewID(), xManager);
                Check(xManager, sUnknown);
                Assert.False(File.Exists(sUnknown));

                // The EB database holds this machine's configuration as the check sends it.
                String sCfg = Eb.NewID();
                // The configuration allows ten hosts and is enabled.
                Eb.AddConfiguration(sCfg, sSerial, 10, "0");
                String sKnown = Files.SealedConfiguration(Files.NewFolder(), sCfg, xManager);
                // One host row is inserted for each address the request will send, all with
                // HOSTID, so that the database matches what the check reports.
                foreach (XmlElement xAddress in xManager.GetConfigurationToBeChecked(sKnown).SelectNodes("Configuration/Hosts/Address"))
                {
                    Eb.Scalar("INSERT INTO [dbo].[EB_ConfigurationsHosts] ([HostGUID], [ConfigurationGUID], [HostName], [MACAddress], [M4GOHost], [M4GOInstance], [IPAddress], [DNSSuffix], [TBCreated], [TBModified]) " +
                              "VALUES ('HOSTID', @Cfg, @Name, @MAC, 'm4', '', @IP, @DNS, @Now, @Now)", "@Cfg", sCfg, "@Name", xAddress.GetAttribute("name"),
                              "@MAC", xAddress.GetAttribute("MAC"), "@IP", xAddress.GetAttribute("IP"), "@DNS", xAddress.GetAttribute("DNSsuffix"), "@Now", DateTime.Now);
                }
                // COMPANYID matches the company ID that the sealed configuration sends.
                Eb.Scalar("INSERT INTO [dbo].[EB_ConfigurationsCompanies] ([CompanyGUID], [ConfigurationGUID], [DBServer], [Name], [DBName], [CompanyName], [TaxIdNumber], [FiscalCode], [TBCreated], [TBModified]) " +
                          "VALUES ('COMPANYID', @Cfg, 'SRV', 'ACME', 'ACMEDB', 'Acme', 'IT1', 'FC1', @Now, @Now)", "@Cfg", sCfg, "@Now", DateTime.Now);
                Check(xManager, sKnown);
                // For a known configuration the file is rewritten with Verified True and an
                // Expiry.
                Assert.Equal("True", Code(sKnown).Attribute("Verified").Value);
                Assert.NotNull(Code(sKnown).Attribute("Expiry"));
            }
            finally
            {
                Files.DeleteLicence(Web.Folder);
            }
        }

        [Fact]
        public void RunLocalConfigCheck_RunsOnWorkdaysInOfficeHoursOnly()
        {
            DateTime dtNow = DateTime.Now;
            TimeSpan tsNow = dtNow.TimeOfDay;
            // Runs on Monday to Friday, from 9:00 to 12:00 or from 14:00 to 17:00, with the bounds
            // included. For example, 12:30 on a Tuesday gives false and 15:00 gives true.
            Boolean bExpected = dtNow.DayOfWeek != DayOfWeek.Saturday && dtNow.DayOfWeek != DayOfWeek.Sunday &&
                (tsNow >= TimeSpan.FromHours(9) && tsNow <= TimeSpan.FromHours(12) || tsNow >= TimeSpan.FromHours(14) && tsNow <= TimeSpan.FromHours(17));
            Assert.Equal(bExpected, new K2ConfigManager("K2Config", false, null).RunLocalConfigCheck());
        }

        [Fact]
        public void UpgradeConfigFile_BringsARelease0ConfigurationToTheRelease()
        {
            String sOld = Path.Combine(Files.NewFolder(), "K2ConfigService.exe.config");
            // A release-0 file has no rel key and holds AppDataPath and ConfigTimerSeconds.
            File.WriteAllText(sOld, "<configuration><appSettings><add key='AppDataPath' value='C:\\K2' /><add key='ConfigTimerSeconds' value='60' />" +
                                    "</appSettings></configuration>");
            TestManager xManager = new TestManager(null);
            // The old file is upgraded from Release.config; the results are then read back from
            // the old path.
            Assert.True(xManager.Upgrade(Path.Combine(Web.Folder, "Release.config"), sOld));

            // rel becomes 11, the two old keys are gone, and M4GOInstance and SingleJobLogin are
            // added.
            Assert.Equal("11", xManager.GetApplicationSetting("rel", false, null, sOld));
            Assert.Null(xManager.GetApplicationSetting("AppDataPath", false, null, sOld));
            Assert.Null(xManager.GetApplicationSetting("ConfigTimerSeconds", false, null, sOld));
            Assert.Equal("", xManager.GetApplicationSetting("M4GOInstance", false, null, sOld));
            Assert.Equal("True", xManager.GetApplicationSetting("SingleJobLogin", false, null, sOld));
            // All ten check requests are added in this order, each under the k2_server. prefix.
            Assert.Equal(new[] { "localconfig.gethost", "localconfig.getuserinfo", "localconfig.getmodules", "localconfig.enumusers",
                                 "remoteconfig.getconfiguration", "remoteconfig.updateconfiguration", "localconfig.getwsconfiguration",
                                 "remoteconfig.gettoken", "remoteconfig.verifyconfiguration", "localconfig.isvalidescapetoken" },
                         xManager.GetCheckRequests(null, sOld).Select(x => x.Name.Replace("k2_server.", "")));
        }

        [Fact]
        public void UpgradeConfigFile_DeletesTheRetiredCheckRequestsAndKeepsTheOthers()
        {
            String sOld = Path.Combine(Files.NewFolder(), "K2ConfigService.exe.config");
            // Starts at release 6 with one entry to keep and three that the upgrade removes.
            File.WriteAllText(sOld, "<configuration><appSettings><add key='rel' value='6' /></appSettings><K2CheckRequests>" +
                                    "<add name='k2_server.localconfig.gethost' note='kept' /><add name='k2_server.localconfig.usercheck_purge' />" +
                                    "<add name='k2_server.localconfig.enumcompanies' /><add name='k2_server.localconfig.configurationcheck_add' />" +
                                    "</K2CheckRequests></configuration>");
            TestManager xManager = new TestManager(null);
            xManager.Upgrade(Path.Combine(Web.Folder, "Release.config"), sOld);

            // The kept entry stays first, the two requests newer than release 6 are appended, and
            // the three retired names are gone.
            Assert.Equal(new[] { "k2_server.localconfig.gethost", "k2_server.remoteconfig.verifyconfiguration", "k2_server.localconfig.isvalidescapetoken" },
                         xManager.GetCheckRequests(null, sOld).Select(x => x.Name));
            // The kept entry's own note survives, so the upgrade leaves the entries it keeps
            // unchanged.
            Assert.Equal("kept", XElement.Load(sOld).Element("K2CheckRequests").Element("add").Attribute("note").Value);
        }
    }
}
