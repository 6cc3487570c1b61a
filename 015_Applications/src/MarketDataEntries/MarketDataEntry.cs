/*
 * Holds one entry from a market data incremental refresh group: the update action, an optional
 * entry type, the entry ID, and optional price and size.
 */
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix;
namespace MarketDataEntries
{
    /// <summary>
    /// Values are set only in the constructor through private setters, so an entry cannot change
    /// once created; the nullable members stay null when the refresh group lacked that field, and
    /// callers must check before using them.
    /// </summary>
    class MarketDataEntry
    {
        private char updateAction;
        private char? entryType;
        private string entryId;
        private double? entryPx;
        private int? entrySize;
        public MarketDataEntry(char updateAction, char? mdEntryType, string entryId, double? mdEntryPx, int? mdEntrySize)
        {
            SetUpdateAction(updateAction);
            SetEntryType(mdEntryType);
            SetEntryId(entryId);
            SetEntryPx(mdEntryPx);
            SetEntrySize(mdEntrySize);
        }
        public char UpdateAction()
        {
            return updateAction;
        }
        private void SetUpdateAction(char value)
        {
            updateAction = value;
        }
        public char? EntryType()
        {
            return entryType;
        }
        private void SetEntryType(char? value)
        {
            entryType = value;
        }
        public string EntryId()
        {
            return entryId;
        }
        private void SetEntryId(string value)
        {
            entryId = value;
        }
        public double? EntryPx()
        {
            return entryPx;
        }
        private void SetEntryPx(double? value)
        {
            entryPx = value;
        }
        public int? EntrySize()
        {
            return entrySize;
        }
        private void SetEntrySize(int? value)
        {
            entrySize = value;
        }
    }
}
