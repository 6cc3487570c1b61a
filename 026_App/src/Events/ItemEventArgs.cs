/*
 * Carries one queued object to ItemReceived handlers. The object is fixed when the args are built.
 */
namespace Events {
	using System;

	internal class ItemEventArgs : EventArgs {
		private object item;

		public ItemEventArgs(object item) {
			SetItem(item);
		}

		public object GetItem() {
			return item;
		}

		private void SetItem(object value) {
			item = value;
		}
	}
}
