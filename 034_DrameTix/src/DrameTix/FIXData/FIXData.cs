namespace DrameTix.FIXData
{
    /// <summary>
    /// A fundamental data item of an instrument, as a provider's NewFundamental event carries it.
    /// </summary>
    public class Fundamental
    {
    }

    /// <summary>
    /// A corporate action of an instrument, as a provider's NewCorporateAction event carries it.
    /// </summary>
    public class CorporateAction
    {
    }
}
