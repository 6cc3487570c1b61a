/*
 * Relays five kinds of gateway notifications from the implemented event interface to matching
 * public delegate fields: status, exchange state, exchange message, login failure and session
 * roll. Each callback passes its arguments unchanged to its own delegate. It returns without
 * effect when that delegate is null, so handlers can be attached to each event independently. The
 * constructor leaves every delegate null and the cookie zero, and nothing in this class changes
 * them afterwards.
 */
namespace XTAPI
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented event interface to COM, with no
    /// generated class interface, and FHidden hides the type from type-library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ITTGateEvents_SinkHelper : _ITTGateEvents
    {
        public _ITTGateEvents_OnStatusUpdateEventHandler m_OnStatusUpdateDelegate;
        public _ITTGateEvents_OnExchangeStateUpdateEventHandler m_OnExchangeStateUpdateDelegate;
        public _ITTGateEvents_OnExchangeMessageEventHandler m_OnExchangeMessageDelegate;
        public _ITTGateEvents_OnLoginFailedEventHandler m_OnLoginFailedDelegate;
        public _ITTGateEvents_OnSessionRollMessageEventHandler m_OnSessionRollMessageDelegate;
        public int m_dwCookie;

        public void OnExchangeMessage(string ExchName, string Msg, string BmpFileName, string BmpLink)
        {
            if (this.m_OnExchangeMessageDelegate != null)
            {
                this.m_OnExchangeMessageDelegate(ExchName, Msg, BmpFileName, BmpLink);
            }
        }

        public void OnExchangeStateUpdate(string ExchName, string State, int BitField, int StateNum)
        {
            if (this.m_OnExchangeStateUpdateDelegate != null)
            {
                this.m_OnExchangeStateUpdateDelegate(ExchName, State, BitField, StateNum);
            }
        }

        /// <summary>
        /// The password and access token are handed to the delegate exactly as received; this class
        /// neither stores nor inspects them.
        /// </summary>
        public void OnLoginFailed(string ExchName, string AppName, string Username, string Password, string AccessToken, enumLoginSource LoginSource)
        {
            if (this.m_OnLoginFailedDelegate != null)
            {
                this.m_OnLoginFailedDelegate(ExchName, AppName, Username, Password, AccessToken, LoginSource);
            }
        }

        public void OnSessionRollMessage(string ExchName, string AppName, enumSessionRollState State)
        {
            if (this.m_OnSessionRollMessageDelegate != null)
            {
                this.m_OnSessionRollMessageDelegate(ExchName, AppName, State);
            }
        }

        public void OnStatusUpdate(int eState, string message)
        {
            if (this.m_OnStatusUpdateDelegate != null)
            {
                this.m_OnStatusUpdateDelegate(eState, message);
            }
        }

        internal _ITTGateEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnStatusUpdateDelegate = null;
            this.m_OnExchangeStateUpdateDelegate = null;
            this.m_OnExchangeMessageDelegate = null;
            this.m_OnLoginFailedDelegate = null;
            this.m_OnSessionRollMessageDelegate = null;
        }
    }
}
