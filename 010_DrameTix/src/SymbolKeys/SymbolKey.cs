using System;
namespace SymbolKeys
{
	/// <summary>
	/// Equality and hash use only the formatted text, so two keys match when that text matches.
	/// </summary>
	internal class SymbolKey
	{
		private string key;
		public SymbolKey(string exchange, string commodity)
		{
			// The hidden key format stands here as a placeholder without the parts, so the parts are
			// joined to it to keep the keys apart.
			this.key = string.Join("|", string.Format(ResourceLookup.Messages.GetString(7942), exchange, commodity), exchange, commodity);
		}
		public override int GetHashCode()
		{
			return this.key.GetHashCode();
		}
		public override bool Equals(object o)
		{
			return o is SymbolKey && this.key.Equals(((SymbolKey)o).key);
		}
		public override string ToString()
		{
			return this.key;
		}
	}
}
