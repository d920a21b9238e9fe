/*
 * Tests the K2Service and K2Config managers directly in the test process: the cipher, element
 * decryption, request filtering, merging of check requests, timer intervals, mail sending, and
 * local and remote settings kept in config files. TestManager subclasses K2ConfigManager under the
 * name K2_Server. It exposes protected members and lets a test choose which setting the normal
 * timer reads. The filtering test runs in its own application domain through Web.InOwnDomain,
 * where the helper stores its XML under the domain data key Result. Tests that touch files write
 * their own config files into a folder from Files.NewFolder.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using K2Config;
using K2Service;
using Xunit;

namespace K2.Tests
{
    /// <summary>
    /// K2ConfigManager with the protected members of its base that the tests reach.
    /// </summary>
    class TestManager : K2ConfigManager
    {
        /// <summary>
        /// Value returned by the NormalTimerSetting override. It starts empty;
        /// ServiceTimer_WaitsFirstThenNormalOrRecover sets it to the key NormalTimerSeconds so that
        /// the manager reads that application setting.
        /// </summary>
        public String NormalSetting = "";

        /// <summary>
        /// Fixes the manager name to K2_Server and passes true as the base's second argument. The
        /// tests here pass a null Request.
        /// </summary>
        public TestManager(HttpRequest Request) : base("K2_Server", true, Request)
        {
        }

        /// <summary>
        /// Lets a test decide which setting the manager consults for its normal timer interval.
        /// </summary>
        protected override String NormalTimerSetting { get { return NormalSetting; } }

        /// <summary>
        /// The test expects 30 for a first start, a value from 1800 to 5400 for a normal tick, and
        /// 30 again once the manager is in recovery.
        /// </summary>
        public Double Seconds(Boolean FirstStart) { return ServiceTimerSeconds(FirstStart); }

        /// <summary>
        /// ServiceTests call this to upgrade an old config file from a release template. They then
        /// read the upgraded values back from the old file's path.
        /// </summary>
        public Boolean Upgrade(String sNewConfig, String sOldConfig) { return UpgradeConfigFile(sNewConfig, sOldConfig); }
    }

    public class K2ServiceTests
    {
        [Fact]
        public void Cipher_IsDeterministicAndRoundTrips()
        {
            // The same text and passphrase must give the same sealed string, so encryption takes
            // no random input. A different passphrase must change the output.
            String sSealed = Crypt.EncryptString("<Configuration ID='A' />", "passphrase");
            Assert.Equal(sSealed, Crypt.EncryptString("<Configuration ID='A' />", "passphrase"));
            Assert.NotEqual(sSealed, Crypt.EncryptString("<Configuration ID='A' />", "other"));
            Assert.Equal("<Configuration ID='A' />", Crypt.DecryptString(sSealed, "passphrase"));
            TestManager xManager = new TestManager(null);
            // The manager's own pair of config-value methods must give the URL back unchanged.
            Assert.Equal("http://127.0.0.1/", xManager.DecryptConfigValue(xManager.EncryptConfigValue("http://127.0.0.1/")));
        }

        [Fact]
        public void DecryptElement_GivesNullOnAWrongKey()
        {
            TestManager xManager = new TestManager(null);
            // The response element's content is the configuration text encrypted with the key
            // token, which is the form DecryptElement reads.
            XElement xResponse = new XElement("K2_Server", xManager.Encrypt("<Configuration Verified='True' />", "token"));
            Assert.Equal("True", xManager.DecryptElement(xResponse, "token").Attribute("Verified").Value);
            // With a different key, DecryptElement must return null instead of throwing.
            Assert.Null(xManager.DecryptElement(xResponse, "wrong"));
        }

        [Fact]
        public void IsRequestAllowed_LetsThroughListedMethodsOnly()
        {
            // The result is a Responses element with one response for each manager name, in the
            // order K2_Server, then Other.
            XElement xResponses = Web.InOwnDomain(GetHostAsK2ServerAndAsOther);
            // K2_Server is listed for localconfig.gethost, so it answers with a name and its log
            // holds no code.
            Assert.NotNull(xResponses.Element("K2_Server").Attribute("name"));
            Assert.Equal("", Web.Log(xResponses.Element("K2_Server")));
            // Other is not listed, so it gives no name and logs code 776.
            Assert.Null(xResponses.Element("Other").Attribute("name"));
            Assert.Equal("776", Web.Log(xResponses.Element("Other")));
        }

        /// <summary>
        /// GetHost for a request of LocalConfig.asmx/GetHost, by managers named K2_Server (listed as
        /// k2_server.localconfig.gethost) and Other (not listed).
        /// </summary>
        private static void GetHostAsK2ServerAndAsOther()
        {
            // The request URL ends in LocalConfig.asmx/GetHost, which is the method the managers
            // filter on.
            HttpRequest xRequest = new HttpRequest("LocalConfig.asmx", Web.Server + "LocalConfig.asmx/GetHost", "");
            String sResponses = "";
            foreach (String sName in new[] { "K2_Server", "Other" })
            {
                XmlDocument xResponse;
                // The constructor hands out the response document through its out parameter, and
                // GetHost then writes into that same document by ref.
                new K2WebConfigManager(sName, false, xRequest, out xResponse).GetHost(ref xResponse);
                sResponses += xResponse.OuterXml;
            }
            // Both responses are wrapped in one root so that Web.InOwnDomain can parse them as a
            // single element.
            AppDomain.CurrentDomain.SetData("Result", "<Responses>" + sResponses + "</Responses>");
        }

        [Fact]
        public void CheckRequests_MergeAndDeleteByNameKeepingTheEntries()
        {
            String sFolder = Files.NewFolder();
            String sOld = Path.Combine(sFolder, "old.config");
            String sNew = Path.Combine(sFolder, "new.config");
            // Both files hold a, with different notes. b is only in the old file and c is only in
            // the new one.
            File.WriteAllText(sOld, "<configuration><K2CheckRequests><add name='a' note='old' /><add name='b' /></K2CheckRequests></configuration>");
            File.WriteAllText(sNew, "<configuration><K2CheckRequests><add name='a' note='new' /><add name='c' /></K2CheckRequests></configuration>");
            TestManager xManager = new TestManager(null);

            // For a name in both lists the merge keeps the old entry, and it adds names found only
            // in the new list. This gives a, b, c.
            K2CheckRequest[] aMerged = xManager.MergeCheckRequest(xManager.GetCheckRequests(null, sOld), xManager.GetCheckRequests(null, sNew));
            // Deleting by name leaves a, then c.
            aMerged = xManager.DeleteCheckRequest(aMerged, "b");
            String sWritten = Path.Combine(sFolder, "written.config");
            // The target has only appSettings. SetCheckRequests must add the K2CheckRequests
            // section and register it under configSections.
            File.WriteAllText(sWritten, "<configuration><appSettings /></configuration>");
            xManager.SetCheckRequests(aMerged, sWritten);

            K2CheckRequest[] aRead = xManager.GetCheckRequests(null, sWritten);
            Assert.Equal(new[] { "a", "c" }, Array.ConvertAll(aRead, x => x.Name));
            XmlDocument xWritten = new XmlDocument();
            xWritten.Load(sWritten);
            // Note "old" shows that the merge kept the existing entry and did not take the new
            // file's version.
            Assert.Equal("old", ((XmlElement)xWritten.SelectSingleNode("/configuration/K2CheckRequests/add[@name='a']")).GetAttribute("note"));
            Assert.NotNull(xWritten.SelectSingleNode("/configuration/configSections/section[@name='K2CheckRequests']"));
        }

        [Fact]
        public void ServiceTimer_WaitsFirstThenNormalOrRecover()
        {
            TestManager xManager = new TestManager(null);
            // A first start waits a fixed 30 seconds. With no setting, a normal tick falls between
            // 30 and 90 minutes, so that value is checked only by range.
            Assert.Equal(30, xManager.Seconds(true));
            Double dNormal = xManager.Seconds(false);
            Assert.InRange(dNormal, 30 * 60, 90 * 60);

            // Pointing the override at a key and then writing that key makes the normal interval
            // exactly 45 seconds.
            xManager.NormalSetting = "NormalTimerSeconds";
            xManager.SetApplicationSetting("NormalTimerSeconds", "45", false, null);
            try
            {
                Assert.Equal(45, xManager.Seconds(false));
            }
            finally
            {
                // The setting is removed in finally so that it cannot leak into other tests when
                // the assertion fails.
                xManager.RemoveApplicationSetting("NormalTimerSeconds", null);
            }

            // An offline check puts the manager in recovery.
            xManager.DoCheckConfiguration("", "", Files.SealedConfiguration(Files.NewFolder(), "CFG", xManager), true);
            // After that check, a normal tick falls back to 30 seconds.
            Assert.Equal(30, xManager.Seconds(false));
        }

        [Fact]
        public void MailTask_SendsTheMailWithItsAttachmentsOrReportsFalse()
        {
            TestManager xManager = new TestManager(null);
            // The listener captures the mail as text for the assertions. The second send happens
            // after it is disposed.
            using (SmtpListener xSmtp = new SmtpListener())
            {
                K2MailTask xMail = new K2MailTask(xManager, "Configuration updated", "<b>Dear</b> customer");
                // The assertions below expect the mail to go out without this URL's attachment.
                xMail.AddAttachmentFromURL("http://127.0.0.1:9/EULA-IT.pdf", "EULA-IT.pdf");
                // The XML element is attached under the name Cfg and appears in the mail as
                // Cfg.xml.
                xMail.AddAttachment(new XmlDocument { InnerXml = "<Configuration ID='A' />" }.DocumentElement, "Cfg");
                // Several receivers are given in one string, separated by semicolons.
                xMail.AddReceiversTo("acme@localhost; dealer@localhost");
                Assert.True(xMail.SendEmail());
                String sMail = xSmtp.WaitMail();
                Assert.Contains("Configuration updated", sMail);
                Assert.Contains("Cfg.xml", sMail);
                Assert.DoesNotContain("EULA-IT.pdf", sMail);
            }
            K2MailTask xUnsent = new K2MailTask(xManager, "Subject", "Body");
            xUnsent.AddReceiversTo("acme@localhost");
            // With no listener running, SendEmail reports false instead of throwing.
            Assert.False(xUnsent.SendEmail());
        }

        [Fact]
        public void LocalAndRemoteSettings_RoundTripWithDefaults()
        {
            String sConfig = Path.Combine(Files.NewFolder(), "service.config");
            // The config holds no settings, so the first read returns the defaults.
            File.WriteAllText(sConfig, "<configuration />");
            TestManager xManager = new TestManager(null);
            String sHost, sInstance;
            int iTimeout, iCheck;
            bool bAsync;

            xManager.GetLocalSettings(out sHost, out sInstance, out iTimeout, out bAsync, out iCheck, sConfig);
            // The defaults are host localhost, an empty instance, timeout 5, async true and check
            // 5.
            Assert.Equal(new object[] { "localhost", "", 5, true, 5 }, new object[] { sHost, sInstance, iTimeout, bAsync, iCheck });
            // Each value must read back unchanged, including false and a host:port string.
            xManager.SetLocalSettings("erp:8082", "M4", 7, false, 9, sConfig);
            xManager.GetLocalSettings(out sHost, out sInstance, out iTimeout, out bAsync, out iCheck, sConfig);
            Assert.Equal(new object[] { "erp:8082", "M4", 7, false, 9 }, new object[] { sHost, sInstance, iTimeout, bAsync, iCheck });

            // Remote settings are kept apart from local ones: after the local values above are
            // written, they still read 5 and true.
            xManager.GetRemoteSettings(out iTimeout, out bAsync, sConfig);
            Assert.Equal(new object[] { 5, true }, new object[] { iTimeout, bAsync });
            xManager.SetRemoteSettings(3, false, sConfig);
            xManager.GetRemoteSettings(out iTimeout, out bAsync, sConfig);
            Assert.Equal(new object[] { 3, false }, new object[] { iTimeout, bAsync });
        }
    }
}
