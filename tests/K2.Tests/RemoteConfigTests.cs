/*
 * Drives RemoteConfig's web methods through Remote.Call, then checks the returned log, the
 * decrypted payload and the rows the server wrote to the EB database through Eb. Each test builds
 * its serials and configuration codes from Eb.NewID, so its rows stay apart from those of other
 * tests. Register inserts a serial and calls UpdateConfiguration. Later tests refresh or verify
 * that configuration using the code, host and company IDs it returns.
 */
using System;
using System.Xml.Linq;
using K2Service;
using Xunit;

namespace K2.Tests
{
    /// <summary>
    /// RemoteConfig's web methods on the running K2_Server, through the project's SOAP client, on
    /// the EB database of the SQL Server stand-in; each test inserts the serials and rows it needs.
    /// </summary>
    public class RemoteConfigTests
    {
        /// <summary>
        /// A new configuration registered through UpdateConfiguration for a new serial: the
        /// payload carries its code and the IDs of its current host and company.
        /// </summary>
        private static XElement Register(String Serial)
        {
            // The serial row is inserted first so that UpdateConfiguration finds it.
            Eb.Scalar("INSERT INTO [dbo].[EB_Serials] ([Serial]) VALUES (@Serial)", "@Serial", Serial);
            XElement xPayload;
            // The arguments are an empty code, the serial, one host, the IP address, and empty
            // host and company IDs.
            Remote.Call("UpdateConfiguration", Remote.Configuration("", Serial, 1, "10.0.0.1", "", ""), out xPayload);
            return xPayload;
        }

        [Fact]
        public void GetToken_GivesTheSameTokenToTheSameCaller()
        {
            String sToken = Remote.GetToken();
            // Guid.Parse throws on anything that is not a GUID, so the token must be a GUID
            // string.
            Guid.Parse(sToken);
            // A second call from the same caller must give the same token.
            Assert.Equal(sToken, Remote.GetToken());
        }

        [Fact]
        public void GetConfiguration_GivesTheConfigurationOfTheSerials()
        {
            String sCfg = Eb.NewID();
            String sSerial = "S-" + Eb.NewID();
            // The third argument appears as maxHosts 2 in the payload. The fourth, "0", leaves the
            // configuration enabled; UpdateConfiguration_RefusesADisabledConfiguration passes "1"
            // to disable it.
            Eb.AddConfiguration(sCfg, sSerial, 2, "0");
            XElement xPayload;
            XElement xResponse = Remote.Call("GetConfiguration", Remote.Configuration("", sSerial, 1, "10.0.0.1", "", ""), out xPayload);
            Assert.Equal("", Web.Log(xResponse));
            Assert.Equal(sCfg, xPayload.Attribute("code").Value);
            Assert.Equal("2", xPayload.Attribute("maxHosts").Value);
            // The test sets no company limit, yet maxCompanies comes back as 1.
            Assert.Equal("1", xPayload.Attribute("maxCompanies").Value);
        }

        [Fact]
        public void GetConfiguration_ReportsUnknownSerials()
        {
            XElement xPayload;
            XElement xResponse = Remote.Call("GetConfiguration", Remote.Configuration("", "S-" + Eb.NewID(), 1, "10.0.0.1", "", ""), out xPayload);
            // An unknown serial gives code 780 and a payload with no code.
            Assert.Equal("780", Web.Log(xResponse));
            Assert.Null(xPayload.Attribute("code"));
        }

        [Fact]
        public void GetConfiguration_AnswersNothingToAnotherToken()
        {
            // The request is sealed with the caller's token, minus its dashes, but sent with a new
            // GUID. The response must be empty rather than an error payload.
            String sRequest = Crypt.EncryptString(Remote.Configuration("", "S-1", 1, "10.0.0.1", "", ""), Remote.GetToken().Replace("-", ""));
            Assert.True(Remote.Client().GetConfiguration(sRequest, Guid.NewGuid().ToString()).IsEmpty);
        }

        [Fact]
        public void UpdateConfiguration_RegistersANewConfiguration()
        {
            String sSerial = "S-" + Eb.NewID();
            XElement xPayload = Register(sSerial);
            String sCfg = xPayload.Attribute("code").Value;
            // The serial row now points at the new configuration code.
            Assert.Equal(sCfg, Eb.Scalar("SELECT [ConfigurationGUID] FROM [dbo].[EB_Serials] WHERE [Serial]=@Serial", "@Serial", sSerial));
            // Register sent one host, and the new configuration row holds MaxHosts 1.
            Assert.Equal(1, Eb.Count("EB_Configurations", sCfg, "[MaxHosts]=1"));
            Assert.Equal(xPayload.Attribute("host").Value,
                Eb.Scalar("SELECT [HostGUID] FROM [dbo].[EB_ConfigurationsHosts] WHERE [ConfigurationGUID]=@Cfg AND [IsDisabled]='0'", "@Cfg", sCfg));
            Assert.Equal(1, Eb.Count("EB_ConfigurationsCompanies", sCfg, "[IsDisabled]='0'"));
            // A new configuration gets two enabled information rows.
            Assert.Equal(2, Eb.Count("EB_ConfigurationsInformations", sCfg, "[IsDisabled]='0'"));
        }

        [Fact]
        public void UpdateConfiguration_RefreshesAKnownConfigurationWithoutDuplicatingIt()
        {
            String sSerial = "S-" + Eb.NewID();
            String sCfg = Register(sSerial).Attribute("code").Value;
            XElement xPayload;
            // Sending the same serial and data again keeps the code and adds no host, company or
            // information row.
            Remote.Call("UpdateConfiguration", Remote.Configuration("", sSerial, 1, "10.0.0.1", "", ""), out xPayload);
            Assert.Equal(sCfg, xPayload.Attribute("code").Value);
            Assert.Equal(1, Eb.Count("EB_ConfigurationsHosts", sCfg, "1=1"));
            Assert.Equal(1, Eb.Count("EB_ConfigurationsCompanies", sCfg, "1=1"));
            Assert.Equal(2, Eb.Count("EB_ConfigurationsInformations", sCfg, "1=1"));
        }

        [Fact]
        public void UpdateConfiguration_RefusesMoreHostsThanAllowed()
        {
            String sCfg = Eb.NewID();
            String sSerial = "S-" + Eb.NewID();
            Eb.AddConfiguration(sCfg, sSerial, 1, "0");
            XElement xPayload;
            // The database allows one host and the request sends two. The call is refused with
            // code 786 and no payload, and no host row is written.
            XElement xResponse = Remote.Call("UpdateConfiguration", Remote.Configuration("", sSerial, 2, "10.0.0.1", "", ""), out xPayload);
            Assert.Equal("786", Web.Log(xResponse));
            Assert.Null(xPayload);
            Assert.Equal(0, Eb.Count("EB_ConfigurationsHosts", sCfg, "1=1"));
        }

        [Fact]
        public void UpdateConfiguration_RefusesADisabledConfiguration()
        {
            String sSerial = "S-" + Eb.NewID();
            // A fourth argument of "1" disables the configuration. The call then gives code 785
            // and no payload.
            Eb.AddConfiguration(Eb.NewID(), sSerial, 5, "1");
            XElement xPayload;
            XElement xResponse = Remote.Call("UpdateConfiguration", Remote.Configuration("", sSerial, 1, "10.0.0.1", "", ""), out xPayload);
            Assert.Equal("785", Web.Log(xResponse));
            Assert.Null(xPayload);
        }

        [Fact]
        public void VerifyConfiguration_VerifiesARegisteredConfiguration()
        {
            String sSerial = "S-" + Eb.NewID();
            XElement xRegistered = Register(sSerial);
            XElement xPayload;
            // Sends back the code, host and company IDs that Register returned, with the same IP
            // address.
            XElement xResponse = Remote.Call("VerifyConfiguration", Remote.Configuration(xRegistered.Attribute("code").Value, sSerial, 1, "10.0.0.1",
                xRegistered.Attribute("host").Value, xRegistered.Attribute("company").Value), out xPayload);
            Assert.Equal("", Web.Log(xResponse));
            Assert.Equal("True", xPayload.Attribute("Verified").Value);
            // Expiry must parse as a date later than now.
            Assert.True(DateTime.Parse(xPayload.Attribute("Expiry").Value) > DateTime.Now);
        }

        [Fact]
        public void VerifyConfiguration_TakesTheOldEntryOfAChangedHostOutOfForce()
        {
            String sSerial = "S-" + Eb.NewID();
            XElement xRegistered = Register(sSerial);
            String sCfg = xRegistered.Attribute("code").Value;
            XElement xPayload;
            Remote.Call("VerifyConfiguration", Remote.Configuration(sCfg, sSerial, 1, "10.0.0.2",
                xRegistered.Attribute("host").Value, xRegistered.Attribute("company").Value), out xPayload);
            Assert.Equal("True", xPayload.Attribute("Verified").Value);
            Assert.Equal(1, Eb.Count("EB_ConfigurationsHosts", sCfg, "[IsDisabled]='1' AND [IPAddress]='10.0.0.1'"));
            Assert.Equal(1, Eb.Count("EB_ConfigurationsHosts", sCfg, "[IsDisabled]='0' AND [IPAddress]='10.0.0.2'"));
        }

        [Fact]
        public void VerifyConfiguration_MailsTheCustomerWhenTheDatabaseAsks()
        {
            String sSerial = "S-" + Eb.NewID();
            XElement xRegistered = Register(sSerial);
            String sCfg = xRegistered.Attribute("code").Value;
            // An EMAILBACKGROUND information row set to True makes VerifyConfiguration send a
            // mail.
            Eb.Scalar("INSERT INTO [dbo].[EB_ConfigurationsInformations] ([ConfigurationGUID], [Name], [Value], [TBCreated], [TBModified]) " +
                      "VALUES (@Cfg, 'EMAILBACKGROUND', 'True', @Now, @Now)", "@Cfg", sCfg, "@Now", DateTime.Now);
            XElement xPayload;
            Remote.Call("VerifyConfiguration", Remote.Configuration(sCfg, sSerial, 1, "10.0.0.1",
                xRegistered.Attribute("host").Value, xRegistered.Attribute("company").Value), out xPayload);
            // The mail must contain the configuration code after "Server version: ".
            Assert.Contains("Server version: " + sCfg, Files.WaitMail("Server version: " + sCfg));
        }
    }
}
