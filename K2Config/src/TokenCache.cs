/*
 * Holds a token fixed when an instance is created: a random GUID with local creation and expiry
 * times, all read-only afterward.
 */
using System;

namespace K2Config
{
    internal class TokenCache
    {
        #region Properties: Public

        /// <summary>
        /// Formats the GUID in its default hyphenated 36-character form, so every read returns the
        /// same string.
        /// </summary>
        internal String Token { get { return m_Token.ToString();      } }
        internal DateTime Creation { get { return m_Creation; } }
        internal DateTime Expiry { get { return m_Expiry;   } }
        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Constructor: Internal

        internal TokenCache()
        {
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Data: Private

        private Guid m_Token      = Guid.NewGuid();
		private DateTime m_Creation = DateTime.Now;
		/// <summary>
		/// Thirty minutes after construction, in local time.
		/// </summary>
		private DateTime m_Expiry   = DateTime.Now.AddMinutes(30);

		#endregion
		////////////////////////////////////////////////////////////////////////////////////////////
	}
}
