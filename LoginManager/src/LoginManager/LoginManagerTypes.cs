using System;
using System.Xml.Serialization;

namespace LoginManager
{
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class State
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class Advertisement
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class ClientData
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class ProxySettings
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class ModuleNameInfo
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class TbSenderDatabaseInfo
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class DmsDatabaseInfo
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public partial class DataSynchroDatabaseInfo
	{
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public enum SerialNumberType
	{
		
		/// <remarks/>
		Normal,
		
		/// <remarks/>
		Demo,
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public enum DBNetworkType
	{
		
		/// <remarks/>
		Local,
		
		/// <remarks/>
		Network,
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[XmlTypeAttribute(Namespace="http://alrorel.it/LoginManager/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
	public enum ActivationState
	{
		
		/// <remarks/>
		NotActivated,
		
		/// <remarks/>
		Activated,
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetConfigurationStream", WrapperNamespace="http://alrorel.it/LoginManager/", IsWrapped=true)]
	public class GetConfigurationStreamRequest
	{
		
		public GetConfigurationStreamRequest()
		{
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(WrapperName="GetConfigurationStreamResponse", WrapperNamespace="http://alrorel.it/LoginManager/", IsWrapped=true)]
	public class GetConfigurationStreamResponse
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://alrorel.it/LoginManager/", Order=0)]
		[XmlElementAttribute(DataType="base64Binary")]
		public byte[] GetConfigurationStreamResult;
		
		public GetConfigurationStreamResponse()
		{
		}
		
		public GetConfigurationStreamResponse(byte[] GetConfigurationStreamResult)
		{
			this.GetConfigurationStreamResult = GetConfigurationStreamResult;
		}
	}
}
