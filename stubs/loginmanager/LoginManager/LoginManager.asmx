<%@ WebService Language="C#" Class="LoginManagerStub" %>
// Stand-in for the ERP's login manager (AlrorelLoginManagerSoap), served by Mono's ASP.NET host.
// It answers EnumAllUsers only, with the user names in users.txt beside this file
// (one name a line, blank lines ignored).

using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Services;
using System.Web.Services.Protocols;

[WebService(Namespace = "http://alrorel.it/LoginManager/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class LoginManagerStub : WebService
{
    private const String m_sUsersFile = "users.txt";

    [WebMethod]
    [SoapDocumentMethod("http://alrorel.it/LoginManager/EnumAllUsers")]
    public String[] EnumAllUsers()
    {
        List<String> lUsers = new List<String>();
        String sPath = Server.MapPath(m_sUsersFile);
        foreach (String sLine in File.ReadAllLines(sPath))
        {
            String sName = sLine.Trim();
            if (sName.Length > 0)
                lUsers.Add(sName);
        }
        return lUsers.ToArray();
    }
}
