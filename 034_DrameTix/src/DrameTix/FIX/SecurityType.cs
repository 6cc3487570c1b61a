namespace DrameTix.FIX
{
    /// <summary>
    /// FIX SecurityType (167) values, as instruments and security definitions carry them.
    /// </summary>
    public static class SecurityType
    {
        public const string FUTURE = "FUT";
        public const string OPTION = "OPT";
        public const string MULTILEG = "MLEG";
    }
}
