namespace Keys {
    using System;

    /// <summary>
    /// Equality and hashing depend only on the string formatted from the name and quantity.
    /// </summary>
    internal class TaggedKey {
        public TaggedKey(string name, int orderq) {
            // The hidden key format stands here as a placeholder without the parts, so the parts are
            // joined to it to keep the keys apart.
            this.key = string.Join("|", string.Format(ResourceLookup.Messages.GetString(7942), name, orderq), name, orderq);
        }

        public override int GetHashCode() {
            return this.key.GetHashCode();
        }

        public override bool Equals(object o) {
            if (o is TaggedKey) {
                return this.key.Equals(((TaggedKey)o).key);
            }
            return base.Equals(o);
        }

        public override string ToString() {
            return this.key;
        }

        private string key;
    }
}
