namespace DrameTix.SB
{
    /// <summary>
    /// The provider's resource strings by name. The resource file is not in the repository: these
    /// are the texts its callers need, with the format items they fill in.
    /// </summary>
    internal static class Res
    {
        internal static string GetString(string name)
        {
            switch (name)
            {
                case "ErrMarketDataRequestRejected": return "Market data request for {0} rejected: {1}";
                case "ErrExecutionReportNotRecognized": return "Execution report for an order not sent here: {0}";
                case "ErrSideNotSupportedFormat": return "Side {0} is not supported";
                case "ErrOrderTypeNotSupportedFormat": return "Order type {0} is not supported";
                default: return name;
            }
        }
    }
}
