namespace DrameTix.FIXApplication
{
    /// <summary>
    /// A FIX 4.3 provider on the sessions of QuickFIXProvider, its requests and orders turned into
    /// FIX messages by the application that CreateApplicationInstance makes.
    /// </summary>
    public abstract class QuickFIX43CommonProvider : QuickFIX43Provider
    {
        protected abstract QuickFIX43CommonApplication CreateApplicationInstance();

        protected override QuickFIXApplication CreateApplication()
        {
            return CreateApplicationInstance();
        }

        public override string BeginString
        {
            get { return BeginStringEnum.FIX43.Description(); }
        }
    }
}
