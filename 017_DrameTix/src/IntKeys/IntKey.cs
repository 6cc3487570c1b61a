/*
 * A key compared by its int value, so two IntKey(5) are equal. Comparison with any other type
 * falls back to base equality.
 */
using KeyModels;

namespace IntKeys {
	internal class IntKey : KeyBase {
		private int value;

		public IntKey(int value) {
			this.value = value;
		}

		public override int GetHashCode() {
			return this.value.GetHashCode();
		}

		public override bool Equals(object obj) {
			if (obj is IntKey) {
				return this.value.Equals(((IntKey)obj).value);
			}
			else {
				return base.Equals(obj);
			}
		}

		public override string ToString() {
			return this.value.ToString();
		}
	}
}
