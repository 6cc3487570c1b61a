namespace RecordKinds
{
    /// <summary>
    /// What a message is: a table reply from the server or a command to it. The log formats them
    /// under their other names, QryActive and QryAccount.
    /// </summary>
    internal enum RecordKind
    {
        Table,
        Command,
        QryActive = Table,
        QryAccount = Command
    }
}
namespace ReplyModes
{
    /// <summary>
    /// The subject of a message, which picks its log category. Market data replies stream, so
    /// Stream is MarketData.
    /// </summary>
    internal enum ReplyMode
    {
        Normal,
        System,
        MarketInfo,
        MarketData,
        Execution,
        Stream = MarketData
    }
}
namespace DateFields
{
    /// <summary>
    /// How a reply column holds a date: Time (a stamp) as whole seconds from the base date,
    /// DateTime (a formatted date) as text.
    /// </summary>
    internal enum DateField
    {
        Time,
        DateTime,
        Timestamp = Time,
        Formatted = DateTime,
        Date = DateTime
    }
}
