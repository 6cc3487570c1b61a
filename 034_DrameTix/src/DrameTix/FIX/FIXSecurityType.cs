namespace DrameTix.FIX
{
    /// <summary>
    /// The FIX SecurityType (167) values that the dialogs offer, listed from these fields.
    /// </summary>
    public static class FIXSecurityType
    {
        public const string CommonStock = "CS";
        public const string PreferredStock = "PS";
        public const string Future = "FUT";
        public const string Option = "OPT";
        public const string OptionsOnFutures = "OOF";
        public const string MultiLeg = "MLEG";
        public const string ForeignExchangeContract = "FOR";
        public const string Warrant = "WAR";
        public const string MutualFund = "MF";
        public const string CorporateBond = "CORP";
        public const string TreasuryBond = "TBOND";
    }
}
