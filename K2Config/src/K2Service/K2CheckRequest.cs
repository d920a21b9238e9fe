using System;
using System.Xml;

namespace K2Service
{
    /// <summary>
    /// One entry of the K2CheckRequests section of a .config file: the request it lets through
    /// (its name, e.g. k2_server.localconfig.gethost) and the rest of the entry as it stands.
    /// </summary>
    public class K2CheckRequest
    {
        #region Properties: Public

        public String Name { get { return m_Entry.GetAttribute("name"); } }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Properties: Internal

        internal XmlElement Entry { get { return m_Entry; } }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Constructor: Internal

        internal K2CheckRequest(XmlElement Entry)
        {
            m_Entry = Entry;
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Data: Private

        private XmlElement m_Entry;

        #endregion
    }
}
