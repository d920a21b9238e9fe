namespace K2Config.K2ServerRemoteConfig {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class UpdateConfigurationRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Request;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Token;
        
        public UpdateConfigurationRequestBody() {
        }
        
        public UpdateConfigurationRequestBody(string Request, string Token) {
            this.Request = Request;
            this.Token = Token;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class VerifyConfigurationRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Request;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Token;
        
        public VerifyConfigurationRequestBody() {
        }
        
        public VerifyConfigurationRequestBody(string Request, string Token) {
            this.Request = Request;
            this.Token = Token;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RemoteConfigSoapClient : System.ServiceModel.ClientBase<RemoteConfigSoap>, RemoteConfigSoap {
        
        public RemoteConfigSoapClient() {
        }
        
        public RemoteConfigSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RemoteConfigSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteConfigSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteConfigSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTokenResponse RemoteConfigSoap.GetToken(GetTokenRequest request) {
            return base.Channel.GetToken(request);
        }
        
        public System.Xml.Linq.XElement GetToken(string Request) {
            GetTokenRequest inValue = new GetTokenRequest();
            inValue.Body = new GetTokenRequestBody();
            inValue.Body.Request = Request;
            GetTokenResponse retVal = ((RemoteConfigSoap)(this)).GetToken(inValue);
            return retVal.Body.GetTokenResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTokenResponse> RemoteConfigSoap.GetTokenAsync(GetTokenRequest request) {
            return base.Channel.GetTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetTokenResponse> GetTokenAsync(string Request) {
            GetTokenRequest inValue = new GetTokenRequest();
            inValue.Body = new GetTokenRequestBody();
            inValue.Body.Request = Request;
            return ((RemoteConfigSoap)(this)).GetTokenAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetConfigurationResponse RemoteConfigSoap.GetConfiguration(GetConfigurationRequest request) {
            return base.Channel.GetConfiguration(request);
        }
        
        public System.Xml.Linq.XElement GetConfiguration(string Request, string Token) {
            GetConfigurationRequest inValue = new GetConfigurationRequest();
            inValue.Body = new GetConfigurationRequestBody();
            inValue.Body.Request = Request;
            inValue.Body.Token = Token;
            GetConfigurationResponse retVal = ((RemoteConfigSoap)(this)).GetConfiguration(inValue);
            return retVal.Body.GetConfigurationResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetConfigurationResponse> RemoteConfigSoap.GetConfigurationAsync(GetConfigurationRequest request) {
            return base.Channel.GetConfigurationAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetConfigurationResponse> GetConfigurationAsync(string Request, string Token) {
            GetConfigurationRequest inValue = new GetConfigurationRequest();
            inValue.Body = new GetConfigurationRequestBody();
            inValue.Body.Request = Request;
            inValue.Body.Token = Token;
            return ((RemoteConfigSoap)(this)).GetConfigurationAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateConfigurationResponse RemoteConfigSoap.UpdateConfiguration(UpdateConfigurationRequest request) {
            return base.Channel.UpdateConfiguration(request);
        }
        
        public System.Xml.Linq.XElement UpdateConfiguration(string Request, string Token) {
            UpdateConfigurationRequest inValue = new UpdateConfigurationRequest();
            inValue.Body = new UpdateConfigurationRequestBody();
            inValue.Body.Request = Request;
            inValue.Body.Token = Token;
            UpdateConfigurationResponse retVal = ((RemoteConfigSoap)(this)).UpdateConfiguration(inValue);
            return retVal.Body.UpdateConfigurationResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateConfigurationResponse> RemoteConfigSoap.UpdateConfigurationAsync(UpdateConfigurationRequest request) {
            return base.Channel.UpdateConfigurationAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateConfigurationResponse> UpdateConfigurationAsync(string Request, string Token) {
            UpdateConfigurationRequest inValue = new UpdateConfigurationRequest();
            inValue.Body = new UpdateConfigurationRequestBody();
            inValue.Body.Request = Request;
            inValue.Body.Token = Token;
            return ((RemoteConfigSoap)(this)).UpdateConfigurationAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VerifyConfigurationResponse RemoteConfigSoap.VerifyConfiguration(VerifyConfigurationRequest request) {
            return base.Channel.VerifyConfiguration(request);
        }
        
        public System.Xml.Linq.XElement VerifyConfiguration(string Request, string Token) {
            VerifyConfigurationRequest inValue = new VerifyConfigurationRequest();
            inValue.Body = new VerifyConfigurationRequestBody();
            inValue.Body.Request = Request;
            inValue.Body.Token = Token;
            VerifyConfigurationResponse retVal = ((RemoteConfigSoap)(this)).VerifyConfiguration(inValue);
            return retVal.Body.VerifyConfigurationResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<VerifyConfigurationResponse> RemoteConfigSoap.VerifyConfigurationAsync(VerifyConfigurationRequest request) {
            return base.Channel.VerifyConfigurationAsync(request);
        }
        
        public System.Threading.Tasks.Task<VerifyConfigurationResponse> VerifyConfigurationAsync(string Request, string Token) {
            VerifyConfigurationRequest inValue = new VerifyConfigurationRequest();
            inValue.Body = new VerifyConfigurationRequestBody();
            inValue.Body.Request = Request;
            inValue.Body.Token = Token;
            return ((RemoteConfigSoap)(this)).VerifyConfigurationAsync(inValue);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/", ConfigurationName="K2ServerRemoteConfig.RemoteConfigSoap")]
    public interface RemoteConfigSoap {
        
        // CODEGEN: Generazione di un contratto di messaggio poiché l'operazione GetToken non è RPC o non è avvolta in un documento.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/GetToken", ReplyAction="*")]
        GetTokenResponse GetToken(GetTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/GetToken", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTokenResponse> GetTokenAsync(GetTokenRequest request);
        
        // CODEGEN: Generazione di un contratto di messaggio poiché l'operazione GetConfiguration non è RPC o non è avvolta in un documento.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/GetConfiguration", ReplyAction="*")]
        GetConfigurationResponse GetConfiguration(GetConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/GetConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<GetConfigurationResponse> GetConfigurationAsync(GetConfigurationRequest request);
        
        // CODEGEN: Generazione di un contratto di messaggio poiché l'operazione UpdateConfiguration non è RPC o non è avvolta in un documento.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/UpdateConfiguration", ReplyAction="*")]
        UpdateConfigurationResponse UpdateConfiguration(UpdateConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/UpdateConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateConfigurationResponse> UpdateConfigurationAsync(UpdateConfigurationRequest request);
        
        // CODEGEN: Generazione di un contratto di messaggio poiché l'operazione VerifyConfiguration non è RPC o non è avvolta in un documento.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/VerifyConfiguration", ReplyAction="*")]
        VerifyConfigurationResponse VerifyConfiguration(VerifyConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.remote-settings.example/M4GOConfigurations/VerifyConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<VerifyConfigurationResponse> VerifyConfigurationAsync(VerifyConfigurationRequest request);
    }
}
