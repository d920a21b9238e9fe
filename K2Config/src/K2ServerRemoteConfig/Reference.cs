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
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetTokenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetToken", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public GetTokenRequestBody Body;
        
        public GetTokenRequest() {
        }
        
        public GetTokenRequest(GetTokenRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class GetTokenRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Request;
        
        public GetTokenRequestBody() {
        }
        
        public GetTokenRequestBody(string Request) {
            this.Request = Request;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetTokenResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTokenResponse", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public GetTokenResponseBody Body;
        
        public GetTokenResponse() {
        }
        
        public GetTokenResponse(GetTokenResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class GetTokenResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement GetTokenResult;
        
        public GetTokenResponseBody() {
        }
        
        public GetTokenResponseBody(System.Xml.Linq.XElement GetTokenResult) {
            this.GetTokenResult = GetTokenResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetConfiguration", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public GetConfigurationRequestBody Body;
        
        public GetConfigurationRequest() {
        }
        
        public GetConfigurationRequest(GetConfigurationRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class GetConfigurationRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Request;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Token;
        
        public GetConfigurationRequestBody() {
        }
        
        public GetConfigurationRequestBody(string Request, string Token) {
            this.Request = Request;
            this.Token = Token;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetConfigurationResponse", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public GetConfigurationResponseBody Body;
        
        public GetConfigurationResponse() {
        }
        
        public GetConfigurationResponse(GetConfigurationResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class GetConfigurationResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement GetConfigurationResult;
        
        public GetConfigurationResponseBody() {
        }
        
        public GetConfigurationResponseBody(System.Xml.Linq.XElement GetConfigurationResult) {
            this.GetConfigurationResult = GetConfigurationResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UpdateConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateConfiguration", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public UpdateConfigurationRequestBody Body;
        
        public UpdateConfigurationRequest() {
        }
        
        public UpdateConfigurationRequest(UpdateConfigurationRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UpdateConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateConfigurationResponse", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public UpdateConfigurationResponseBody Body;
        
        public UpdateConfigurationResponse() {
        }
        
        public UpdateConfigurationResponse(UpdateConfigurationResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class UpdateConfigurationResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement UpdateConfigurationResult;
        
        public UpdateConfigurationResponseBody() {
        }
        
        public UpdateConfigurationResponseBody(System.Xml.Linq.XElement UpdateConfigurationResult) {
            this.UpdateConfigurationResult = UpdateConfigurationResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class VerifyConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="VerifyConfiguration", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public VerifyConfigurationRequestBody Body;
        
        public VerifyConfigurationRequest() {
        }
        
        public VerifyConfigurationRequest(VerifyConfigurationRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class VerifyConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="VerifyConfigurationResponse", Namespace="http://www.remote-settings.example/M4GOConfigurations/", Order=0)]
        public VerifyConfigurationResponseBody Body;
        
        public VerifyConfigurationResponse() {
        }
        
        public VerifyConfigurationResponse(VerifyConfigurationResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.remote-settings.example/M4GOConfigurations/")]
    public class VerifyConfigurationResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement VerifyConfigurationResult;
        
        public VerifyConfigurationResponseBody() {
        }
        
        public VerifyConfigurationResponseBody(System.Xml.Linq.XElement VerifyConfigurationResult) {
            this.VerifyConfigurationResult = VerifyConfigurationResult;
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
