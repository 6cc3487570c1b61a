/*
 * Collects validation messages in insertion order and keeps two flags telling whether any error or
 * any warning has been added. The flags are only ever set, never cleared.
 */
using System.Collections.Generic;
using System.Collections;

namespace DrameTix.Providers {
	public class ProviderSettingErrorList : IEnumerable<ProviderSettingError> {
		List<ProviderSettingError> items;

		public bool HasErrors { get; private set; }

		public bool HasWarnings { get; private set; }

		internal ProviderSettingErrorList() {
			this.items = new List<ProviderSettingError>();
			this.HasErrors = false;
			this.HasWarnings = false;
		}

		public void AddError(string text) {
			this.Add(false, text);
		}

		/// <summary>
		/// A call with the text alone binds to the single-string overload, so braces in plain text
		/// never reach string.Format.
		/// </summary>
		public void AddError(string format, params object[] args) {
			this.AddError(string.Format(format, args));
		}

		public void AddWarning(string text) {
			this.Add(true, text);
		}

		public void AddWarning(string format, params object[] args) {
			this.AddWarning(string.Format(format, args));
		}

		void Add(bool isWarning, string text) {
			this.items.Add(new ProviderSettingError(isWarning, text));
			if (isWarning)
				this.HasWarnings = true;
			else
				this.HasErrors = true;
		}

		public IEnumerator<ProviderSettingError> GetEnumerator() {
			return this.items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.items.GetEnumerator();
		}
	}
}
