namespace ValidationServices {
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetValidation", WrapperNamespace="http://www.validations.example/QR_DocumentsValidations")]
    public class GetValidationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=0)]
        public string ID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=1)]
        public System.DateTime Request;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=2)]
        public string Validation;
        
        public GetValidationRequest() {
        }
        
        public GetValidationRequest(string ID, System.DateTime Request, string Validation) {
            this.ID = ID;
            this.Request = Request;
            this.Validation = Validation;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetValidationResponse", WrapperNamespace="http://www.validations.example/QR_DocumentsValidations")]
    public class GetValidationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=0)]
        public bool GetValidationResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Renewed;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Expired;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Validated;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=4)]
        public bool Information;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=5)]
        public bool Unattended;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=6)]
        public bool Modify;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=7)]
        public bool DefaultReport;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=8)]
        public string OtherReport;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=9)]
        public string Description;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=10)]
        public string Recipients;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", Order=11)]
        public string Object;
        
        public GetValidationResponse() {
        }
        
        public GetValidationResponse(bool GetValidationResult, System.Nullable<System.DateTime> Renewed, System.Nullable<System.DateTime> Expired, System.Nullable<System.DateTime> Validated, bool Information, bool Unattended, bool Modify, bool DefaultReport, string OtherReport, string Description, string Recipients, string Object) {
            this.GetValidationResult = GetValidationResult;
            this.Renewed = Renewed;
            this.Expired = Expired;
            this.Validated = Validated;
            this.Information = Information;
            this.Unattended = Unattended;
            this.Modify = Modify;
            this.DefaultReport = DefaultReport;
            this.OtherReport = OtherReport;
            this.Description = Description;
            this.Recipients = Recipients;
            this.Object = Object;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.validations.example/QR_DocumentsValidations", ConfigurationName="ValidationServices.ValidatationServicesSoap")]
    public interface ValidatationServicesSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.validations.example/QR_DocumentsValidations/Login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
        int Login(ref string UserName, out bool Expired, string Password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.validations.example/QR_DocumentsValidations/Validate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
        bool Validate(string EMail_WorkerID, string ID, System.DateTime Request, string Validation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.validations.example/QR_DocumentsValidations/GetValidationRecipients", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
        string[] GetValidationRecipients(string ID, System.DateTime Request, string Validation);
        
        // CODEGEN: Generazione di un contratto di messaggio, poiché l'operazione GetValidation non è RPC né avvolta al documento e contiene più intestazioni.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.validations.example/QR_DocumentsValidations/GetValidation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
        GetValidationResponse GetValidation(GetValidationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.validations.example/QR_DocumentsValidations/GetValidations", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults=true)]
        System.Data.DataTable GetValidations(string EMail_WorkerID, bool All);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ValidatationServicesSoapClient : System.ServiceModel.ClientBase<ValidatationServicesSoap>, ValidatationServicesSoap {
        
        public ValidatationServicesSoapClient() {
        }
        
        public ValidatationServicesSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ValidatationServicesSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValidatationServicesSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValidatationServicesSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public int Login(ref string UserName, out bool Expired, string Password) {
            return base.Channel.Login(ref UserName, out Expired, Password);
        }

        public bool Validate(string EMail_WorkerID, string ID, System.DateTime Request, string Validation) {
            return base.Channel.Validate(EMail_WorkerID, ID, Request, Validation);
        }
        
        public string[] GetValidationRecipients(string ID, System.DateTime Request, string Validation) {
            return base.Channel.GetValidationRecipients(ID, Request, Validation);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetValidationResponse ValidatationServicesSoap.GetValidation(GetValidationRequest request) {
            return base.Channel.GetValidation(request);
        }
        
        public bool GetValidation(string ID, System.DateTime Request, string Validation, out System.Nullable<System.DateTime> Renewed, out System.Nullable<System.DateTime> Expired, out System.Nullable<System.DateTime> Validated, out bool Information, out bool Unattended, out bool Modify, out bool DefaultReport, out string OtherReport, out string Description, out string Recipients, out string Object) {
            GetValidationRequest inValue = new GetValidationRequest();
            inValue.ID = ID;
            inValue.Request = Request;
            inValue.Validation = Validation;
            GetValidationResponse retVal = ((ValidatationServicesSoap)(this)).GetValidation(inValue);
            Renewed = retVal.Renewed;
            Expired = retVal.Expired;
            Validated = retVal.Validated;
            Information = retVal.Information;
            Unattended = retVal.Unattended;
            Modify = retVal.Modify;
            DefaultReport = retVal.DefaultReport;
            OtherReport = retVal.OtherReport;
            Description = retVal.Description;
            Recipients = retVal.Recipients;
            Object = retVal.Object;
            return retVal.GetValidationResult;
        }

        public System.Data.DataTable GetValidations(string EMail_WorkerID, bool All) {
            return base.Channel.GetValidations(EMail_WorkerID, All);
        }
    }
}
