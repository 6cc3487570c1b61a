namespace ItemSources
{
    /// <summary>
    /// Base of the item sources of a selection list: a source gives the items to list.
    /// </summary>
    internal abstract class InstrumentProviderBase
    {
        protected abstract object[] GetItems();
    }
}
