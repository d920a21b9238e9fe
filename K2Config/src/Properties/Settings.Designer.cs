namespace K2Config.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.7.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=MAGO4;Initial Catalog=2C_MAGO4;Persist Security Info=True;User ID=<USER>" +
            ";Password=<PASSWORD>")]
        public string M4GOCompanyConnectionString {
            get {
                return ((string)(this["M4GOCompanyConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("E:\\Mago4Dev42\\Standard\\Taskbuilder\\WebFramework\\LoginManager\\App_Data")]
        public string AppDataPath_Debug {
            get {
                return ((string)(this["AppDataPath_Debug"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("E:\\Mago4Dev42\\Custom\\")]
        public string CustomCompaniesFolder_Debug {
            get {
                return ((string)(this["CustomCompaniesFolder_Debug"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://devhost.example/Mago4Dev42/K2_Server_Debug/RemoteConfig.asmx")]
        public string RemoteWS_Debug {
            get {
                return ((string)(this["RemoteWS_Debug"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://devhost.example/Mago4Dev42/K2_Server_Debug/LocalConfig.asmx")]
        public string LocalWS_Debug {
            get {
                return ((string)(this["LocalWS_Debug"]));
            }
        }
    }
}
