/*
 * Two strings joined by an underscore form one key, so ("a","b") gives "a_b". ("a_b","c") and
 * ("a","b_c") both give "a_b_c" and compare equal.
 */
using KeyModels;

namespace StringKeys {
	internal class PairKey : KeyBase {
		private string value;

		public PairKey(string value, string key) {
			this.value = string.Format("{0}_{1}", value, key);
		}

		public override int GetHashCode() {
			return this.value.GetHashCode();
		}

		public override bool Equals(object obj) {
			if (obj is PairKey) {
				return this.value.Equals(((PairKey)obj).value);
			}
			else {
				return base.Equals(obj);
			}
		}

		public override string ToString() {
			return this.value;
		}
	}
}
