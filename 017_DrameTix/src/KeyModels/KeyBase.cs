/*
 * An empty base shared by the IntKey and PairKey key types.
 */
namespace KeyModels {
	internal class KeyBase {
		protected KeyBase() {
		}
	}
}
