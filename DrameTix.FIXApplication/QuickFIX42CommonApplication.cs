namespace DrameTix.FIXApplication
{
    /// <summary>
    /// The FIX 4.2 application of a QuickFIX42CommonProvider: each venue's subclass turns the
    /// provider's requests and orders into FIX 4.2 messages in its Send overloads and handles
    /// the FIX 4.2 messages received in its onMessage overloads.
    /// </summary>
    public abstract class QuickFIX42CommonApplication : QuickFIXApplication
    {
        protected QuickFIX42CommonApplication(QuickFIX42CommonProvider provider) : base(provider)
        {
        }
    }
}
