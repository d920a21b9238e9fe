/*
 * Calls LocalConfig's web methods over HTTP on the running K2_Server through Web.Post and checks
 * the XML each one returns. Tests that need a licence write it into Web.AppFolder and delete it in
 * finally, so that a failing assertion does not leave it behind for the next test. The
 * unreachable-login-manager test has to change a setting first. It runs in its own application
 * domain through Web.InOwnDomain, with a helper that stores its response under Result.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using K2Config;
using Xunit;

namespace K2.Tests
{
    /// <summary>
    /// LocalConfig's web methods on the running K2_Server; GetWSConfiguration and EnumUsers reach
    /// the config-service and login-manager stand-ins that run/start.sh starts.
    /// </summary>
    public class LocalConfigTests
    {
        [Fact]
        public void GetHost_GivesTheHostName()
        {
            XElement xResponse = Web.Post("GetHost");
            // The name comes back upper-cased and must equal the local DNS host name.
            Assert.Equal(System.Net.Dns.GetHostName().ToUpper(), xResponse.Attribute("name").Value);
            Assert.NotNull(xResponse.Element("ips"));
        }

        [Fact]
        public void GetUserInfo_GivesTheUserInfosButTheIgnoredOnes()
        {
            Files.WriteLicence(Web.AppFolder, "S-USERINFO");
            try
            {
                // With licence S-USERINFO written, the response must list exactly these two
                // name=value pairs, in this order.
                Assert.Equal(new[] { "NAME=ACME", "EMAIL=ACME@LOCALHOST" },
                    Web.Post("GetUserInfo").Elements("Info").Select(x => x.Attribute("name").Value + "=" + x.Attribute("value").Value));
            }
            finally
            {
                Files.DeleteLicence(Web.AppFolder);
            }
        }

        [Fact]
        public void GetUserInfo_ReportsAMissingUserInfoConfig()
        {
            // No licence is written here. The user-info config is then missing and the log holds
            // code 779.
            Assert.Equal("779", Web.Log(Web.Post("GetUserInfo")));
        }

        [Fact]
        public void GetModules_GivesTheLicensedConfigAndIgnoresOtherMissingApplications()
        {
            Files.WriteLicence(Web.AppFolder, "S-MODULES");
            try
            {
                // ResKit2C's module config carries the licence serial. UPie, with no config here,
                // gives an element with no children instead of an error.
                Assert.Equal("S-MODULES", Web.Post("GetModules", "Application", "ResKit2C").Descendants("Serial").Single().Value);
                Assert.False(Web.Post("GetModules", "Application", "UPie").HasElements);
            }
            finally
            {
                Files.DeleteLicence(Web.AppFolder);
            }
        }

        [Fact]
        public void GetWSConfiguration_GivesTheRemoteAddressDecrypted()
        {
            // The remote address must come back in plain text, equal to the server's
            // RemoteConfig.asmx URL.
            Assert.Equal(Web.Server + "RemoteConfig.asmx", Web.Post("GetWSConfiguration").Element("Config").Attribute("RemoteWS").Value);
        }

        [Fact]
        public void EnumUsers_ListsTheLoginManagersUsers()
        {
            // The expected users are the non-blank lines of users.txt, compared in order.
            String sUsers = Path.Combine(Web.Repo, "stubs/loginmanager/LoginManager/users.txt");
            Assert.Equal(File.ReadAllLines(sUsers).Where(x => x.Trim().Length > 0),
                Web.Post("EnumUsers").Elements("User").Select(x => x.Attribute("name").Value));
        }

        [Fact]
        public void EnumUsers_ReportsAnUnreachableLoginManager()
        {
            XElement xResponse = Web.InOwnDomain(EnumUsersOfAnUnreachableLoginManager);
            // No users are listed, and the log holds code 798.
            Assert.Empty(xResponse.Elements("User"));
            Assert.Equal("798", Web.Log(xResponse));
        }

        private static void EnumUsersOfAnUnreachableLoginManager()
        {
            XmlDocument xResponse;
            K2WebConfigManager xManager = new K2WebConfigManager("K2_Server", false,
                new HttpRequest("LocalConfig.asmx", Web.Server + "LocalConfig.asmx/EnumUsers", ""), out xResponse);
            // Points M4GOHost at port 8089 so that the login manager cannot be reached. The
            // finally block puts back 8082 for later tests.
            xManager.SetApplicationSetting("M4GOHost", "127.0.0.1:8089", false, null);
            try
            {
                xManager.EnumUsers(ref xResponse);
            }
            finally
            {
                xManager.SetApplicationSetting("M4GOHost", "127.0.0.1:8082", false, null);
            }
            // Stores the response for Web.InOwnDomain to parse.
            AppDomain.CurrentDomain.SetData("Result", xResponse.OuterXml);
        }

        [Fact]
        public void IsValidEscapeToken_RefusesAWrongToken()
        {
            // A ServerToken that does not match the other fields must give the string false.
            Assert.Equal("false", Web.Post("IsValidEscapeToken", "ConfigurationID", "CFG-1", "HostID", "HOST-1", "ClientToken", "0123456789",
                "EscapeTo", DateTime.Now.ToString("s"), "ServerToken", "WRONG").Value);
        }
    }
}
