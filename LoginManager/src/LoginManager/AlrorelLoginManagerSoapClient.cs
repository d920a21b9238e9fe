namespace LoginManager {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AlrorelLoginManagerSoapClient : System.ServiceModel.ClientBase<LoginManager.AlrorelLoginManagerSoap>, LoginManager.AlrorelLoginManagerSoap {
        
        public AlrorelLoginManagerSoapClient() {
        }
        
        public AlrorelLoginManagerSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AlrorelLoginManagerSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AlrorelLoginManagerSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AlrorelLoginManagerSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool IsSecurityLightAccessAllowed(string nameSpace, string authenticationToken, bool unattended) {
            return base.Channel.IsSecurityLightAccessAllowed(nameSpace, authenticationToken, unattended);
        }
        
        public int GetDBCultureLCID(int companyID) {
            return base.Channel.GetDBCultureLCID(companyID);
        }
        
        public void SetMessageRead(string userName, string messageID) {
            base.Channel.SetMessageRead(userName, messageID);
        }
        
        public Advertisement[] GetImmediateMessagesQueue(string authenticationToken) {
            return base.Channel.GetImmediateMessagesQueue(authenticationToken);
        }
        
        public Advertisement[] GetMessagesQueue(string authenticationToken) {
            return base.Channel.GetMessagesQueue(authenticationToken);
        }
        
        public Advertisement[] GetOldMessages(string authenticationToken) {
            return base.Channel.GetOldMessages(authenticationToken);
        }
        
        public void DeleteMessageFromQueue(string messageID) {
            base.Channel.DeleteMessageFromQueue(messageID);
        }
        
        public void PurgeMessageByTag(string tag, string user) {
            base.Channel.PurgeMessageByTag(tag, user);
        }
        
        public bool SendAccessMail() {
            return base.Channel.SendAccessMail();
        }
        
        public string GetAspNetUser() {
            return base.Channel.GetAspNetUser();
        }
        
        public string GetConfigurationHash() {
            return base.Channel.GetConfigurationHash();
        }
        
        public bool UserCanAccessWebSitePrivateArea(int loginId) {
            return base.Channel.UserCanAccessWebSitePrivateArea(loginId);
        }
        
        public bool IsEasyBuilderDeveloper(string authenticationToken) {
            return base.Channel.IsEasyBuilderDeveloper(authenticationToken);
        }
        
        public bool SendErrorFile(out string ErrorMessage, string LogFile) {
            return base.Channel.SendErrorFile(out ErrorMessage, LogFile);
        }
        
        public bool DownloadPdb(out string ErrorMessage, string PdbFile) {
            return base.Channel.DownloadPdb(out ErrorMessage, PdbFile);
        }
        
        public string GetMainSerialNumber() {
            return base.Channel.GetMainSerialNumber();
        }
        
        public string GetServiceJson() {
            return base.Channel.GetServiceJson();
        }
        
        public string GetMLUExpiryDate() {
            return base.Channel.GetMLUExpiryDate();
        }
        
        public void SendBalloon(string authenticationToken, string bodyMessage, LoginManager.MessageType messageType, string[] recipients) {
            base.Channel.SendBalloon(authenticationToken, bodyMessage, messageType, recipients);
        }
        
        public void AdvancedSendBalloon(string authenticationToken, string bodyMessage, System.DateTime expiryDate, int messageType, string[] recipients, int sensation, bool historicize, bool immediate, int timer) {
            base.Channel.AdvancedSendBalloon(authenticationToken, bodyMessage, expiryDate, messageType, recipients, sensation, historicize, immediate, timer);
        }
        
        public void AdvancedSendTaggedBalloon(string authenticationToken, string bodyMessage, System.DateTime expiryDate, int messageType, string[] recipients, int sensation, bool historicize, bool immediate, int timer, string tag) {
            base.Channel.AdvancedSendTaggedBalloon(authenticationToken, bodyMessage, expiryDate, messageType, recipients, sensation, historicize, immediate, timer, tag);
        }
        
        public bool SetChannelFree(string authenticationToken, string[] channelCode) {
            return base.Channel.SetChannelFree(authenticationToken, channelCode);
        }
        
        public bool GetChannelFree() {
            return base.Channel.GetChannelFree();
        }
        
        public int M4PKStatus(string id, string key) {
            return base.Channel.M4PKStatus(id, key);
        }
        
        public string GetEditionType() {
            return base.Channel.GetEditionType();
        }
        
        public string[] GetTokensByProcessName(string processName) {
            return base.Channel.GetTokensByProcessName(processName);
        }
        
        public int LoginRegistrationTest(string userName, string companyName, string password, string askingProcess) {
            return base.Channel.LoginRegistrationTest(userName, companyName, password, askingProcess);
        }
        
        public int LoginRegistration(ref string userName, ref string companyName, out string authenticationToken, string password, string askingProcess) {
            return base.Channel.LoginRegistration(ref userName, ref companyName, out authenticationToken, password, askingProcess);
        }
        
        public int LoginForTest(string userName, string password, string companyName, string askingProcess, string askingUser, string token) {
            return base.Channel.LoginForTest(userName, password, companyName, askingProcess, askingUser, token);
        }
        
        public int LoginFor(out string authenticationToken, string userName, string password, string companyName, string askingProcess, string askingUser, string token) {
            return base.Channel.LoginFor(out authenticationToken, userName, password, companyName, askingProcess, askingUser, token);
        }
        
        public int Init(bool reboot, string authenticationToken) {
            return base.Channel.Init(reboot, authenticationToken);
        }
        
        public bool IsAlive() {
            return base.Channel.IsAlive();
        }
        
        public string Test(string valore) {
            return base.Channel.Test(valore);
        }
        
        public bool VerifyDBSize() {
            return base.Channel.VerifyDBSize();
        }
        
        public string GetMobileToken(string token, int loginType) {
            return base.Channel.GetMobileToken(token, loginType);
        }
        
        public bool RefreshWMSSlot(string authenticationToken) {
            return base.Channel.RefreshWMSSlot(authenticationToken);
        }
        
        public bool IsCalAvailable(string authenticationToken, string application, string functionality) {
            return base.Channel.IsCalAvailable(authenticationToken, application, functionality);
        }
        
        public bool IsValidDate(out string maxDate, string operationDate) {
            return base.Channel.IsValidDate(out maxDate, operationDate);
        }
        
        public bool PingNeeded(bool force) {
            return base.Channel.PingNeeded(force);
        }
        
        public void SetClientData(LoginManager.ClientData cd) {
            base.Channel.SetClientData(cd);
        }
        
        public bool SetCompanyInfo(string authToken, string aName, string aValue) {
            return base.Channel.SetCompanyInfo(authToken, aName, aValue);
        }
        
        public bool IsActivated(string application, string functionality) {
            return base.Channel.IsActivated(application, functionality);
        }
        
        public bool IsSynchActivation() {
            return base.Channel.IsSynchActivation();
        }
        
        public string[] GetModules() {
            return base.Channel.GetModules();
        }
        
        public string[] GetCompanyUsers(string companyName) {
            return base.Channel.GetCompanyUsers(companyName);
        }
        
        public string[] GetNonNTCompanyUsers(string companyName) {
            return base.Channel.GetNonNTCompanyUsers(companyName);
        }
        
        public string[] GetCompanyRoles(string companyName) {
            return base.Channel.GetCompanyRoles(companyName);
        }
        
        public bool IsESPLogin(string authenticationToken) {
            return base.Channel.IsESPLogin(authenticationToken);
        }
        
        public bool IsServiceAccess(string authenticationToken) {
            return base.Channel.IsServiceAccess(authenticationToken);
        }
        
        public bool HasUserEBRoles(int companyName, int userName) {
            return base.Channel.HasUserEBRoles(companyName, userName);
        }
        
        public string[] GetUserRoles(string companyName, string userName) {
            return base.Channel.GetUserRoles(companyName, userName);
        }
        
        public string[] EnumAllUsers() {
            return base.Channel.EnumAllUsers();
        }
        
        public string[] EnumAllCompanyUsers(int companyId, bool onlyNonNTUsers) {
            return base.Channel.EnumAllCompanyUsers(companyId, onlyNonNTUsers);
        }
        
        public string[] GetRoleUsers(string companyName, string roleName) {
            return base.Channel.GetRoleUsers(companyName, roleName);
        }
        
        public string[] EnumCompanies(string userName) {
            return base.Channel.EnumCompanies(userName);
        }
        
        public bool IsIntegratedSecurityUser(string userName) {
            return base.Channel.IsIntegratedSecurityUser(userName);
        }
        
        public int GetLoggedUsersNumber() {
            return base.Channel.GetLoggedUsersNumber();
        }
        
        public int GetCompanyLoggedUsersNumber(int companyId) {
            return base.Channel.GetCompanyLoggedUsersNumber(companyId);
        }
        
        public string GetLoggedUsers() {
            return base.Channel.GetLoggedUsers();
        }
        
        public string GetLoggedUsersAdvanced(string token) {
            return base.Channel.GetLoggedUsersAdvanced(token);
        }
        
        public int GetCalNumberByType(string token, string caltypevalue) {
            return base.Channel.GetCalNumberByType(token, caltypevalue);
        }
        
        public int GetCalNumber(out int gdiConcurrent, out int unnamedCal, out int officeCal, out int tpCal) {
            return base.Channel.GetCalNumber(out gdiConcurrent, out unnamedCal, out officeCal, out tpCal);
        }
        
        public int GetCalNumber2(out int gdiConcurrent, out int unnamedCal, out int officeCal, out int tpCal, out int wmsCal, out int manufacturingCal) {
            return base.Channel.GetCalNumber2(out gdiConcurrent, out unnamedCal, out officeCal, out tpCal, out wmsCal, out manufacturingCal);
        }
        
        public int GetCalNumber3(out int gdiConcurrent, out int unnamedCal, out int officeCal, out int tpCal, out int wmsCal, out int manufacturingCal, out int instoreCal) {
            return base.Channel.GetCalNumber3(out gdiConcurrent, out unnamedCal, out officeCal, out tpCal, out wmsCal, out manufacturingCal, out instoreCal);
        }
        
        public int GetTokenProcessType(string token) {
            return base.Channel.GetTokenProcessType(token);
        }
        
        public void ReloadConfiguration() {
            base.Channel.ReloadConfiguration();
        }
        
        public int ValidateUser(out string[] userCompanies, out int loginId, out bool userCannotChangePassword, out bool userMustChangePassword, out System.DateTime expiredDatePassword, out bool passwordNeverExpired, out bool expiredDateCannotChange, string userName, string password, bool winNtAuthentication) {
            return base.Channel.ValidateUser(out userCompanies, out loginId, out userCannotChangePassword, out userMustChangePassword, out expiredDatePassword, out passwordNeverExpired, out expiredDateCannotChange, userName, password, winNtAuthentication);
        }
        
        public int ConsumeMobileCal(string authenticationToken) {
            return base.Channel.ConsumeMobileCal(authenticationToken);
        }
        
        public int ConsumeInStoreCal(string authenticationToken) {
            return base.Channel.ConsumeInStoreCal(authenticationToken);
        }
        
        public int ChangePassword(string userName, string oldPassword, string newPassword) {
            return base.Channel.ChangePassword(userName, oldPassword, newPassword);
        }
        
        public int LoginCompact(ref string userName, ref string companyName, out string authenticationToken, string password, string askingProcess, bool overWriteLogin) {
            return base.Channel.LoginCompact(ref userName, ref companyName, out authenticationToken, password, askingProcess, overWriteLogin);
        }
        
        public int LoginCompactOnlyCheck(ref string userName, ref string companyName, out string authenticationToken, string password, string askingProcess, bool overWriteLogin, bool onlycheck) {
            return base.Channel.LoginCompactOnlyCheck(ref userName, ref companyName, out authenticationToken, password, askingProcess, overWriteLogin, onlycheck);
        }
        
        public void SSOLogOff(string cryptedToken) {
            base.Channel.SSOLogOff(cryptedToken);
        }
        
        public int LoginViaInfinityToken2(out string authenticationToken, string cryptedToken, string username, string password, string company) {
            return base.Channel.LoginViaInfinityToken2(out authenticationToken, cryptedToken, username, password, company);
        }
        
        public string GetIToken(string authenticationToken) {
            return base.Channel.GetIToken(authenticationToken);
        }
        
        public string GetPATToken(string authenticationToken) {
            return base.Channel.GetPATToken(authenticationToken);
        }
        
        public string GetServiceUserPasswordExpiration() {
            return base.Channel.GetServiceUserPasswordExpiration();
        }
        
        public bool ExistsSSOIDUser(string cryptedToken) {
            return base.Channel.ExistsSSOIDUser(cryptedToken);
        }
        
        public int LoginCheck(string userName, string password) {
            return base.Channel.LoginCheck(userName, password);
        }
        
        public int Login(ref string userName, ref string companyName, out bool admin, out string authenticationToken, out int companyId, out string dbName, out string dbServer, out int providerId, out bool security, out bool auditing, out bool useKeyedUpdate, out bool transactionUse, out string preferredLanguage, out string applicationLanguage, out string providerName, out string providerDescription, out bool useConstParameter, out bool stripTrailingSpaces, out string providerCompanyConnectionString, out string nonProviderCompanyConnectionString, out string dbUser, out string activationDB, string password, string askingProcess, bool overWriteLogin, bool onlycheck) {
            return base.Channel.Login(ref userName, ref companyName, out admin, out authenticationToken, out companyId, out dbName, out dbServer, out providerId, out security, out auditing, out useKeyedUpdate, out transactionUse, out preferredLanguage, out applicationLanguage, out providerName, out providerDescription, out useConstParameter, out stripTrailingSpaces, out providerCompanyConnectionString, out nonProviderCompanyConnectionString, out dbUser, out activationDB, password, askingProcess, overWriteLogin, onlycheck);
        }
        
        public int Login2(ref string userName, ref string companyName, out bool admin, out string authenticationToken, out int companyId, out string dbName, out string dbServer, out int providerId, out bool security, out bool auditing, out bool useKeyedUpdate, out bool transactionUse, out string preferredLanguage, out string applicationLanguage, out string providerName, out string providerDescription, out bool useConstParameter, out bool stripTrailingSpaces, out string providerCompanyConnectionString, out string nonProviderCompanyConnectionString, out string dbUser, out string activationDB, string password, string askingProcess, string macIp, bool overWriteLogin, bool onlycheck) {
            return base.Channel.Login2(ref userName, ref companyName, out admin, out authenticationToken, out companyId, out dbName, out dbServer, out providerId, out security, out auditing, out useKeyedUpdate, out transactionUse, out preferredLanguage, out applicationLanguage, out providerName, out providerDescription, out useConstParameter, out stripTrailingSpaces, out providerCompanyConnectionString, out nonProviderCompanyConnectionString, out dbUser, out activationDB, password, askingProcess, macIp, overWriteLogin, onlycheck);
        }
        
        public bool ConfirmToken(string authenticationToken, string procType) {
            return base.Channel.ConfirmToken(authenticationToken, procType);
        }
        
        public bool GetLoginInformation(out string userName, out int loginId, out string companyName, out int companyId, out bool admin, out string dbName, out string dbServer, out int providerId, out bool security, out bool auditing, out bool useKeyedUpdate, out bool transactionUse, out bool useUnicode, out string preferredLanguage, out string applicationLanguage, out string providerName, out string providerDescription, out bool useConstParameter, out bool stripTrailingSpaces, out string providerCompanyConnectionString, out string nonProviderCompanyConnectionString, out string dbUser, out string processName, out string userDescription, out string email, out bool easyBuilderDeveloper, out bool rowSecurity, out bool dataSynchro, out bool cgm, string authenticationToken) {
            return base.Channel.GetLoginInformation(out userName, out loginId, out companyName, out companyId, out admin, out dbName, out dbServer, out providerId, out security, out auditing, out useKeyedUpdate, out transactionUse, out useUnicode, out preferredLanguage, out applicationLanguage, out providerName, out providerDescription, out useConstParameter, out stripTrailingSpaces, out providerCompanyConnectionString, out nonProviderCompanyConnectionString, out dbUser, out processName, out userDescription, out email, out easyBuilderDeveloper, out rowSecurity, out dataSynchro, out cgm, authenticationToken);
        }
        
        public void LogOff(string authenticationToken) {
            base.Channel.LogOff(authenticationToken);
        }
        
        public string GetUserName(int loginId) {
            return base.Channel.GetUserName(loginId);
        }
        
        public string GetUserDescriptionById(int loginId) {
            return base.Channel.GetUserDescriptionById(loginId);
        }
        
        public string GetUserDescriptionByName(string login) {
            return base.Channel.GetUserDescriptionByName(login);
        }
        
        public string GetUserEMailByName(string login) {
            return base.Channel.GetUserEMailByName(login);
        }
        
        public bool IsFloatingUser(out bool floating, string loginName) {
            return base.Channel.IsFloatingUser(out floating, loginName);
        }
        
        public bool IsWebUser(out bool web, string loginName) {
            return base.Channel.IsWebUser(out web, loginName);
        }
        
        public bool IsWinNT(int loginId) {
            return base.Channel.IsWinNT(loginId);
        }
        
        public string GetDbOwner(int companyId) {
            return base.Channel.GetDbOwner(companyId);
        }
        
        public bool IsCompanySecured(int companyId) {
            return base.Channel.IsCompanySecured(companyId);
        }
        
        public bool GetAuthenticationInformations(out int loginId, out int companyId, out bool webLogin, string authenticationToken) {
            return base.Channel.GetAuthenticationInformations(out loginId, out companyId, out webLogin, authenticationToken);
        }
        
        public bool GetAuthenticationNames(out string userName, out string companyName, string authenticationToken) {
            return base.Channel.GetAuthenticationNames(out userName, out companyName, authenticationToken);
        }
        
        public bool DeleteAssociation(int loginId, int companyId, string authenticationToken) {
            return base.Channel.DeleteAssociation(loginId, companyId, authenticationToken);
        }
        
        public bool DeleteUser(int loginId, string authenticationToken) {
            return base.Channel.DeleteUser(loginId, authenticationToken);
        }
        
        public bool DeleteCompany(int companyId, string authenticationToken) {
            return base.Channel.DeleteCompany(companyId, authenticationToken);
        }
        
        public string GetSystemDBConnectionString(string authenticationToken) {
            return base.Channel.GetSystemDBConnectionString(authenticationToken);
        }
        
        public string GetDMSConnectionString(string authenticationToken) {
            return base.Channel.GetDMSConnectionString(authenticationToken);
        }
        
        public bool Sql2012Allowed(string authToken) {
            return base.Channel.Sql2012Allowed(authToken);
        }
        
        public bool SetDefaultSchema(out string d, out string c, out int p, string authenticationToken, string company) {
            return base.Channel.SetDefaultSchema(out d, out c, out p, authenticationToken, company);
        }
        
        public LoginManager.DmsDatabaseInfo[] GetDMSDatabasesInfo(string authenticationToken) {
            return base.Channel.GetDMSDatabasesInfo(authenticationToken);
        }
        
        public LoginManager.DataSynchroDatabaseInfo[] GetDataSynchroDatabasesInfo(string authenticationToken) {
            return base.Channel.GetDataSynchroDatabasesInfo(authenticationToken);
        }
        
        public LoginManager.TbSenderDatabaseInfo[] GetCompanyDatabasesInfo(string authenticationToken) {
            return base.Channel.GetCompanyDatabasesInfo(authenticationToken);
        }
        
        public string GetEdition() {
            return base.Channel.GetEdition();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoginManager.GetConfigurationStreamResponse LoginManager.AlrorelLoginManagerSoap.GetConfigurationStream(LoginManager.GetConfigurationStreamRequest request) {
            return base.Channel.GetConfigurationStream(request);
        }
        
        public byte[] GetConfigurationStream() {
            LoginManager.GetConfigurationStreamRequest inValue = new LoginManager.GetConfigurationStreamRequest();
            LoginManager.GetConfigurationStreamResponse retVal = ((LoginManager.AlrorelLoginManagerSoap)(this)).GetConfigurationStream(inValue);
            return retVal.GetConfigurationStreamResult;
        }
        
        public string GetCountry() {
            return base.Channel.GetCountry();
        }
        
        public string GetProviderNameFromCompanyId(int companyId) {
            return base.Channel.GetProviderNameFromCompanyId(companyId);
        }
        
        public string GetInstallationVersion(out string productName, out System.DateTime buildDate, out System.DateTime instDate, out int build) {
            return base.Channel.GetInstallationVersion(out productName, out buildDate, out instDate, out build);
        }

        public string GetUserInfo() {
            return base.Channel.GetUserInfo();
        }

        public string GetUserInfoID() {
            return base.Channel.GetUserInfoID();
        }

        public void TraceAction(string company, string login, int type, string processName, string winUser, string location) {
            base.Channel.TraceAction(company, login, type, processName, winUser, location);
        }

        public bool HasUserAlreadyChangedPasswordToday(string user) {
            return base.Channel.HasUserAlreadyChangedPasswordToday(user);
        }

        public string GetBrandedApplicationTitle(string application) {
            return base.Channel.GetBrandedApplicationTitle(application);
        }

        public string GetMasterProductBrandedName() {
            return base.Channel.GetMasterProductBrandedName();
        }

        public string GetMasterSolutionBrandedName() {
            return base.Channel.GetMasterSolutionBrandedName();
        }

        public string GetMasterSolution() {
            return base.Channel.GetMasterSolution();
        }

        public string GetBrandedProducerName() {
            return base.Channel.GetBrandedProducerName();
        }

        public string GetBrandedProductTitle() {
            return base.Channel.GetBrandedProductTitle();
        }

        public string GetBrandedKey(string source) {
            return base.Channel.GetBrandedKey(source);
        }

        public LoginManager.DBNetworkType GetDBNetworkType() {
            return base.Channel.GetDBNetworkType();
        }

        public string GetDatabaseType(string providerName) {
            return base.Channel.GetDatabaseType(providerName);
        }

        public bool CanUseNamespace(string nameSpace, string authenticationToken, LoginManager.GrantType grantType) {
            return base.Channel.CanUseNamespace(nameSpace, authenticationToken, grantType);
        }

        public bool CacheCounter() {
            return base.Channel.CacheCounter();
        }

        public LoginManager.SerialNumberType CacheCounterGTG() {
            return base.Channel.CacheCounterGTG();
        }

        public LoginManager.ActivationState SetCurrentComponents(out int dte) {
            return base.Channel.SetCurrentComponents(out dte);
        }

        public bool IsVirginActivation() {
            return base.Channel.IsVirginActivation();
        }

        public int HD() {
            return base.Channel.HD();
        }

        public void StoreMLUChoice(bool userChoseMluInChargeToAlrorel) {
            base.Channel.StoreMLUChoice(userChoseMluInChargeToAlrorel);
        }

        public bool SaveLicensed(string xml, string name) {
            return base.Channel.SaveLicensed(xml, name);
        }

        public string ValidateIToken(string itoken, string authenticationToken) {
            return base.Channel.ValidateIToken(itoken, authenticationToken);
        }

        public bool SaveUserInfo(string xml) {
            return base.Channel.SaveUserInfo(xml);
        }

        public void DeleteUserInfo() {
            base.Channel.DeleteUserInfo();
        }

        public void DeleteLicensed(string name) {
            base.Channel.DeleteLicensed(name);
        }

        public string PrePing() {
            return base.Channel.PrePing();
        }

        public string Ping() {
            return base.Channel.Ping();
        }

        public LoginManager.ModuleNameInfo[] GetArticlesWithNamedCal() {
            return base.Channel.GetArticlesWithNamedCal();
        }

        public LoginManager.ModuleNameInfo[] GetArticlesWithFloatingCal() {
            return base.Channel.GetArticlesWithFloatingCal();
        }

        public void RefreshFloatingMark() {
            base.Channel.RefreshFloatingMark();
        }

        public void RefreshSecurityStatus() {
            base.Channel.RefreshSecurityStatus();
        }

        public int GetProxySupportVersion() {
            return base.Channel.GetProxySupportVersion();
        }

        public LoginManager.ProxySettings GetProxySettings() {
            return base.Channel.GetProxySettings();
        }

        public void SetProxySettings(LoginManager.ProxySettings proxySettings) {
            base.Channel.SetProxySettings(proxySettings);
        }
        
        public string GetUserLanguage(string autenticationToken) {
            return base.Channel.GetUserLanguage(autenticationToken);
        }
        
        public bool GetCompanyLanguage(out string cultureUI, out string culture, int companyID) {
            return base.Channel.GetCompanyLanguage(out cultureUI, out culture, companyID);
        }
        
        public bool IsValidUpToDateToken(string authenticationToken, string mluexpired) {
            return base.Channel.IsValidUpToDateToken(authenticationToken, mluexpired);
        }
        
        public bool IsValidToken(string authenticationToken) {
            return base.Channel.IsValidToken(authenticationToken);
        }
        
        public void ReloadUserArticleBindings(string authenticationToken) {
            base.Channel.ReloadUserArticleBindings(authenticationToken);
        }
        
        public bool FEUsed(string authenticationToken, bool val) {
            return base.Channel.FEUsed(authenticationToken, val);
        }
        
        public bool Sbrill(string token) {
            return base.Channel.Sbrill(token);
        }
        
        public LoginManager.LoginSlotType GetCalType(string token) {
            return base.Channel.GetCalType(token);
        }
        
        public bool IsUserLoggedByName(string userName) {
            return base.Channel.IsUserLoggedByName(userName);
        }
        
        public bool IsUserLogged(int loginID) {
            return base.Channel.IsUserLogged(loginID);
        }
        
        public bool IsSecurityLightEnabled() {
            return base.Channel.IsSecurityLightEnabled();
        }
    }
}
