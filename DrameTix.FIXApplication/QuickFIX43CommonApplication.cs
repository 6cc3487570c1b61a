namespace DrameTix.FIXApplication
{
    /// <summary>
    /// The FIX 4.3 application of a QuickFIX43CommonProvider: each venue's subclass turns the
    /// provider's requests and orders into FIX 4.3 messages in its Send overloads and handles
    /// the FIX 4.3 messages received in its onMessage overloads.
    /// </summary>
    public abstract class QuickFIX43CommonApplication : QuickFIXApplication
    {
        protected QuickFIX43CommonApplication(QuickFIX43CommonProvider provider) : base(provider)
        {
        }
    }
}
