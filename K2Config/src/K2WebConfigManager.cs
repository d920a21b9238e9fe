/*
 * Sets up the configuration manager for use inside a web request: the base receives the name,
 * verbosity and request, and the caller gets back a new XML document. Logging, timer and recovery
 * settings are all empty or false.
 */
using K2Service;
using System.Web;
using System.Xml;

namespace K2Config
{
  public class K2WebConfigManager : K2ConfigManager
  {
    public override string WSFolder => "K2_ServerWS";
    public override string LogSource => "";
    public override string Log => "";
    public K2WebConfigManager(string Name, bool Verbose, HttpRequest Request, out XmlDocument xmlResponse)
      : base(Name, Verbose, Request)
    {
      xmlResponse = new XmlDocument();
      if (xmlResponse != null)
      {
        // The base constructor has already run, so m_Name is available here as the name of the
        // document's single root element.
        xmlResponse.AppendChild(xmlResponse.CreateElement(m_Name));
      }
    }
    protected override string FirstTimerSetting => "";
    protected override string FirstTimerDefault => "";
    protected override string NormalTimerSetting => "";
    protected override string NormalTimerDefault => "";
    protected override string RecoverTimerSetting => "";
    protected override string RecoverTimerDefault => "";
    protected override bool IsRecovering => false;
    protected override string TimerTick => "";
  }
}
