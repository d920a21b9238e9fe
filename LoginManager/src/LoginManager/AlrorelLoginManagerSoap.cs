namespace LoginManager {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://alrorel.it/LoginManager/", ConfigurationName="LoginManager.AlrorelLoginManagerSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface AlrorelLoginManagerSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsSecurityLightAccessAllowed", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsSecurityLightAccessAllowed(string nameSpace, string authenticationToken, bool unattended);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetDBCultureLCID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetDBCultureLCID(int companyID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SetMessageRead", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SetMessageRead(string userName, string messageID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetImmediateMessagesQueue", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Advertisement[] GetImmediateMessagesQueue(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetMessagesQueue", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Advertisement[] GetMessagesQueue(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetOldMessages", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Advertisement[] GetOldMessages(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/DeleteMessageFromQueue", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteMessageFromQueue(string messageID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/PurgeMessageByTag", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void PurgeMessageByTag(string tag, string user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SendAccessMail", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SendAccessMail();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetAspNetUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetAspNetUser();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetConfigurationHash", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetConfigurationHash();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/UserCanAccessWebSitePrivateArea", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool UserCanAccessWebSitePrivateArea(int loginId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsEasyBuilderDeveloper", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsEasyBuilderDeveloper(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SendErrorFile", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SendErrorFile(out string ErrorMessage, string LogFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/DownloadPdb", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool DownloadPdb(out string ErrorMessage, string PdbFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetMainSerialNumber", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetMainSerialNumber();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetServiceJson", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetServiceJson();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetMLUExpiryDate", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetMLUExpiryDate();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SendBalloon", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SendBalloon(string authenticationToken, string bodyMessage, MessageType messageType, string[] recipients);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/AdvancedSendBalloon", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void AdvancedSendBalloon(string authenticationToken, string bodyMessage, System.DateTime expiryDate, int messageType, string[] recipients, int sensation, bool historicize, bool immediate, int timer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/AdvancedSendTaggedBalloon", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void AdvancedSendTaggedBalloon(string authenticationToken, string bodyMessage, System.DateTime expiryDate, int messageType, string[] recipients, int sensation, bool historicize, bool immediate, int timer, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SetChannelFree", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SetChannelFree(string authenticationToken, string[] channelCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetChannelFree", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool GetChannelFree();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/M4PKStatus", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int M4PKStatus(string id, string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetEditionType", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetEditionType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetTokensByProcessName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetTokensByProcessName(string processName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginRegistrationTest", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginRegistrationTest(string userName, string companyName, string password, string askingProcess);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginRegistration", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginRegistration(ref string userName, ref string companyName, out string authenticationToken, string password, string askingProcess);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginForTest", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginForTest(string userName, string password, string companyName, string askingProcess, string askingUser, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginFor", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginFor(out string authenticationToken, string userName, string password, string companyName, string askingProcess, string askingUser, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/Init", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int Init(bool reboot, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsAlive", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsAlive();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/Test", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Test(string valore);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/VerifyDBSize", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool VerifyDBSize();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetMobileToken", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetMobileToken(string token, int loginType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/RefreshWMSSlot", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool RefreshWMSSlot(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsCalAvailable", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsCalAvailable(string authenticationToken, string application, string functionality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsValidDate", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsValidDate(out string maxDate, string operationDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/PingNeeded", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool PingNeeded(bool force);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SetClientData", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SetClientData(ClientData cd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SetCompanyInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SetCompanyInfo(string authToken, string aName, string aValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsActivated", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsActivated(string application, string functionality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsSynchActivation", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsSynchActivation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetModules", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetModules();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCompanyUsers", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetCompanyUsers(string companyName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetNonNTCompanyUsers", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetNonNTCompanyUsers(string companyName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCompanyRoles", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetCompanyRoles(string companyName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsESPLogin", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsESPLogin(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsServiceAccess", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsServiceAccess(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/HasUserEBRoles", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool HasUserEBRoles(int companyName, int userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserRoles", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetUserRoles(string companyName, string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/EnumAllUsers", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] EnumAllUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/EnumAllCompanyUsers", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] EnumAllCompanyUsers(int companyId, bool onlyNonNTUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetRoleUsers", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetRoleUsers(string companyName, string roleName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/EnumCompanies", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] EnumCompanies(string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsIntegratedSecurityUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsIntegratedSecurityUser(string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetLoggedUsersNumber", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetLoggedUsersNumber();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCompanyLoggedUsersNumber", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetCompanyLoggedUsersNumber(int companyId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetLoggedUsers", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetLoggedUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetLoggedUsersAdvanced", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetLoggedUsersAdvanced(string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCalNumberByType", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetCalNumberByType(string token, string caltypevalue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCalNumber", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="namedCal")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetCalNumber(out int gdiConcurrent, out int unnamedCal, out int officeCal, out int tpCal);

        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCalNumber2", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="namedCal")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetCalNumber2(out int gdiConcurrent, out int unnamedCal, out int officeCal, out int tpCal, out int wmsCal, out int manufacturingCal);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCalNumber3", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="namedCal")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetCalNumber3(out int gdiConcurrent, out int unnamedCal, out int officeCal, out int tpCal, out int wmsCal, out int manufacturingCal, out int instoreCal);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetTokenProcessType", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetTokenProcessType(string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ReloadConfiguration", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ReloadConfiguration();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ValidateUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int ValidateUser(out string[] userCompanies, out int loginId, out bool userCannotChangePassword, out bool userMustChangePassword, out System.DateTime expiredDatePassword, out bool passwordNeverExpired, out bool expiredDateCannotChange, string userName, string password, bool winNtAuthentication);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ConsumeMobileCal", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int ConsumeMobileCal(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ConsumeInStoreCal", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int ConsumeInStoreCal(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ChangePassword", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int ChangePassword(string userName, string oldPassword, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginCompact", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginCompact(ref string userName, ref string companyName, out string authenticationToken, string password, string askingProcess, bool overWriteLogin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginCompactOnlyCheck", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginCompactOnlyCheck(ref string userName, ref string companyName, out string authenticationToken, string password, string askingProcess, bool overWriteLogin, bool onlycheck);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SSOLogOff", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SSOLogOff(string cryptedToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginViaInfinityToken2", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginViaInfinityToken2(out string authenticationToken, string cryptedToken, string username, string password, string company);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetIToken", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetIToken(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetPATToken", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetPATToken(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetServiceUserPasswordExpiration", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetServiceUserPasswordExpiration();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ExistsSSOIDUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool ExistsSSOIDUser(string cryptedToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LoginCheck", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int LoginCheck(string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/Login", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int Login(ref string userName, ref string companyName, out bool admin, out string authenticationToken, out int companyId, out string dbName, out string dbServer, out int providerId, out bool security, out bool auditing, out bool useKeyedUpdate, out bool transactionUse, out string preferredLanguage, out string applicationLanguage, out string providerName, out string providerDescription, out bool useConstParameter, out bool stripTrailingSpaces, out string providerCompanyConnectionString, out string nonProviderCompanyConnectionString, out string dbUser, out string activationDB, string password, string askingProcess, bool overWriteLogin, bool onlycheck);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/Login2", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int Login2(ref string userName, ref string companyName, out bool admin, out string authenticationToken, out int companyId, out string dbName, out string dbServer, out int providerId, out bool security, out bool auditing, out bool useKeyedUpdate, out bool transactionUse, out string preferredLanguage, out string applicationLanguage, out string providerName, out string providerDescription, out bool useConstParameter, out bool stripTrailingSpaces, out string providerCompanyConnectionString, out string nonProviderCompanyConnectionString, out string dbUser, out string activationDB, string password, string askingProcess, string macIp, bool overWriteLogin, bool onlycheck);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ConfirmToken", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool ConfirmToken(string authenticationToken, string procType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetLoginInformation", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool GetLoginInformation(out string userName, out int loginId, out string companyName, out int companyId, out bool admin, out string dbName, out string dbServer, out int providerId, out bool security, out bool auditing, out bool useKeyedUpdate, out bool transactionUse, out bool useUnicode, out string preferredLanguage, out string applicationLanguage, out string providerName, out string providerDescription, out bool useConstParameter, out bool stripTrailingSpaces, out string providerCompanyConnectionString, out string nonProviderCompanyConnectionString, out string dbUser, out string processName, out string userDescription, out string email, out bool easyBuilderDeveloper, out bool rowSecurity, out bool dataSynchro, out bool cgm, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/LogOff", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void LogOff(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetUserName(int loginId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserDescriptionById", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetUserDescriptionById(int loginId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserDescriptionByName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetUserDescriptionByName(string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserEMailByName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetUserEMailByName(string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsFloatingUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsFloatingUser(out bool floating, string loginName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsWebUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsWebUser(out bool web, string loginName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsWinNT", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsWinNT(int loginId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetDbOwner", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetDbOwner(int companyId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsCompanySecured", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsCompanySecured(int companyId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetAuthenticationInformations", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool GetAuthenticationInformations(out int loginId, out int companyId, out bool webLogin, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetAuthenticationNames", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool GetAuthenticationNames(out string userName, out string companyName, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/DeleteAssociation", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool DeleteAssociation(int loginId, int companyId, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/DeleteUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool DeleteUser(int loginId, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/DeleteCompany", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool DeleteCompany(int companyId, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetSystemDBConnectionString", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetSystemDBConnectionString(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetDMSConnectionString", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetDMSConnectionString(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/Sql2012Allowed", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool Sql2012Allowed(string authToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SetDefaultSchema", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SetDefaultSchema(out string d, out string c, out int p, string authenticationToken, string company);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetDMSDatabasesInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DmsDatabaseInfo[] GetDMSDatabasesInfo(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetDataSynchroDatabasesInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DataSynchroDatabaseInfo[] GetDataSynchroDatabasesInfo(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCompanyDatabasesInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TbSenderDatabaseInfo[] GetCompanyDatabasesInfo(string authenticationToken);

        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetEdition", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetEdition();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetConfigurationStream", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetConfigurationStreamResponse GetConfigurationStream(GetConfigurationStreamRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCountry", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetCountry();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetProviderNameFromCompanyId", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetProviderNameFromCompanyId(int companyId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetInstallationVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetInstallationVersion(out string productName, out System.DateTime buildDate, out System.DateTime instDate, out int build);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetUserInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserInfoID", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetUserInfoID();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/TraceAction", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void TraceAction(string company, string login, int type, string processName, string winUser, string location);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/HasUserAlreadyChangedPasswordToday", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool HasUserAlreadyChangedPasswordToday(string user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetBrandedApplicationTitle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetBrandedApplicationTitle(string application);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetMasterProductBrandedName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetMasterProductBrandedName();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetMasterSolutionBrandedName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetMasterSolutionBrandedName();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetMasterSolution", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetMasterSolution();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetBrandedProducerName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetBrandedProducerName();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetBrandedProductTitle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetBrandedProductTitle();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetBrandedKey", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetBrandedKey(string source);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetDBNetworkType", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DBNetworkType GetDBNetworkType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetDatabaseType", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetDatabaseType(string providerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/CanUseNamespace", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool CanUseNamespace(string nameSpace, string authenticationToken, GrantType grantType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/CacheCounter", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool CacheCounter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/CacheCounterGTG", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SerialNumberType CacheCounterGTG();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SetCurrentComponents", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ActivationState SetCurrentComponents(out int dte);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsVirginActivation", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsVirginActivation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/HD", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int HD();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/StoreMLUChoice", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void StoreMLUChoice(bool userChoseMluInChargeToAlrorel);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SaveLicensed", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SaveLicensed(string xml, string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ValidateIToken", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string ValidateIToken(string itoken, string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SaveUserInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SaveUserInfo(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/DeleteUserInfo", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteUserInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/DeleteLicensed", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeleteLicensed(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/PrePing", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string PrePing();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/Ping", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetArticlesWithNamedCal", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ModuleNameInfo[] GetArticlesWithNamedCal();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetArticlesWithFloatingCal", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ModuleNameInfo[] GetArticlesWithFloatingCal();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/RefreshFloatingMark", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void RefreshFloatingMark();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/RefreshSecurityStatus", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void RefreshSecurityStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetProxySupportVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetProxySupportVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetProxySettings", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProxySettings GetProxySettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/SetProxySettings", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SetProxySettings(ProxySettings proxySettings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetUserLanguage", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetUserLanguage(string autenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCompanyLanguage", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool GetCompanyLanguage(out string cultureUI, out string culture, int companyID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsValidUpToDateToken", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsValidUpToDateToken(string authenticationToken, string mluexpired);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsValidToken", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsValidToken(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/ReloadUserArticleBindings", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ReloadUserArticleBindings(string authenticationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/FEUsed", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool FEUsed(string authenticationToken, bool val);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/Sbrill", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool Sbrill(string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/GetCalType", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LoginSlotType GetCalType(string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsUserLoggedByName", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsUserLoggedByName(string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsUserLogged", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsUserLogged(int loginID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://alrorel.it/LoginManager/IsSecurityLightEnabled", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(State))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsSecurityLightEnabled();
    }
}
