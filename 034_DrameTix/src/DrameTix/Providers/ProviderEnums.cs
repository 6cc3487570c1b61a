using System;

namespace DrameTix.Providers
{
    public enum ProviderStatus
    {
        Unknown,
        Connecting,
        Connected,
        LoggedIn,
        Disconnecting,
        Disconnected,
        ONLINE = Connected,
        OFFLINE = Disconnected,
    }

    /// <summary>
    /// The kinds of history a provider serves, combined as flags.
    /// </summary>
    [Flags]
    public enum HistoricalDataType
    {
        Undefined = 0,
        Trade = 1,
        Quote = 2,
        Bar = 4,
        Daily = 8,
        Tick = 16,
    }

    /// <summary>
    /// How a provider reads the begin and end dates of a history request.
    /// </summary>
    public enum HistoricalDataRange
    {
        Undefined,
        BeginEnd,
        Inclusive,
        Custom,
    }

    /// <summary>
    /// The prices a bar factory builds bars from.
    /// </summary>
    public enum BarFactoryInput
    {
        Trade,
        Bid,
        Ask,
        BidAsk,
        Middle,
        Spread,
    }
}
