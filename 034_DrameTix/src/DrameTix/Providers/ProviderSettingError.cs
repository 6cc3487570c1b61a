/*
 * Holds one immutable message from settings validation, flagged as either a warning or an error.
 */
namespace DrameTix.Providers {
	public class ProviderSettingError {
		public bool IsWarning { get; private set; }

		public string Text { get; private set; }

		internal ProviderSettingError(bool isWarning, string text) {
			this.IsWarning = isWarning;
			this.Text = text;
		}
	}
}
