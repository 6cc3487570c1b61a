using System;
using DrameTix.TT.TT_API.Logging;
using TradingTechnologies.TTAPI;

namespace DrameTix.TT
{
    public partial class TTAPI
    {
        /// <summary>
        /// The session of the API object created at connect; lookups, prices and orders run in it.
        /// </summary>
        private Session GetSession()
        {
            return this.ttApi.Session;
        }

        /// <summary>
        /// Called on the dispatcher with the API object made in X_TRADER mode: it is kept and
        /// started, and reports its connection through OnTTApiConnectionUpdate.
        /// </summary>
        private void RegisterConnection(TradingTechnologies.TTAPI.TTAPI api)
        {
            Log(LogType.System, "TTAPI created, connecting");
            this.ttApi = api;
            api.ConnectionStatusUpdate += new EventHandler<ConnectionStatusUpdateEventArgs>(OnTTApiConnectionUpdate);
            api.Start();
        }

        /// <summary>
        /// Called on the dispatcher with the API object made for a universal login: it is kept and
        /// started, and reports the login through OnTTApiAuthenticationUpdate.
        /// </summary>
        private void RegisterAuthentication(TradingTechnologies.TTAPI.TTAPI api)
        {
            Log(LogType.System, "TTAPI created, authenticating");
            this.ttApi = api;
            api.AuthenticationStatusUpdate += new EventHandler<AuthenticationStatusUpdateEventArgs>(OnTTApiAuthenticationUpdate);
            api.Start();
        }
    }
}
