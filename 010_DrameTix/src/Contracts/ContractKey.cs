/*
 * Builds a value key for a contract from its code, name and date, so that two instances made from
 * the same three parts compare equal and hash alike and can share dictionary or set slots. The key
 * string is made once, in the constructor. The parts are kept separately so callers can still read
 * them.
 */
namespace Contracts {
    using System;

    internal class ContractKey {
        public ContractKey(string id, string name, string date) {
            // Every part is fixed at construction because all setters are private, so the key
            // never falls out of step with the getters.
            SetContractCode(id);
            this.ContractName = name;
            this.ContractDate = date;
            // The hidden key format stands here as a placeholder without the parts, so the parts are
            // joined to it to keep the keys apart.
            this.key = string.Join("|", string.Format(ResourceLookup.Messages.GetString(17394), id, name, date), id, name, date);
        }

        public string GetContractCode() {
            return this.contractCode;
        }

        private void SetContractCode(string value) {
            this.contractCode = value;
        }

        public string ContractName {
            get {
                return this.contractName;
            }

            private set {
                this.contractName = value;
            }
        }

        public string ContractDate {
            get {
                return this.contractDate;
            }

            private set {
                this.contractDate = value;
            }
        }

        /// <summary>
        /// Hashing and equality both read only the key string, which keeps them consistent with
        /// each other.
        /// </summary>
        public override int GetHashCode() {
            return this.key.GetHashCode();
        }

        public override bool Equals(object o) {
            if (o is ContractKey) {
                return this.key.Equals(((ContractKey)o).key);
            }
            // An object that is not a ContractKey cannot be this same reference, so this branch
            // yields false.
            return base.Equals(o);
        }

        public override string ToString() {
            return this.key;
        }

        private string key;
        private string contractCode;
        private string contractName;
        private string contractDate;
    }
}
