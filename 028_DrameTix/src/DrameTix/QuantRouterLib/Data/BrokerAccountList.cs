/*
 * Keeps broker accounts in two structures: a SortedList keyed by name for lookup by name, and a
 * List in insertion order behind the positional indexer, Count, CopyTo and enumeration. Add writes
 * to both.
 */
namespace DrameTix.QuantRouterLib.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class BrokerAccountList : ICollection, IEnumerable
    {
        private SortedList<string, BrokerAccount> m_list;
        private List<BrokerAccount> m_value_list;

        internal BrokerAccountList()
        {
            this.m_list = new SortedList<string, BrokerAccount>();
            this.m_value_list = new List<BrokerAccount>();
        }

        public void CopyTo(Array array, int index)
        {
            this.m_value_list.ToArray().CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                return this.m_value_list.Count;
            }
        }

        /// <summary>
        /// Reports no synchronization, and SyncRoot below returns null, so there is no lock object
        /// to use.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                return null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.m_value_list.GetEnumerator();
        }

        public BrokerAccount this[int index]
        {
            get
            {
                return this.m_value_list[index];
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name.
        /// </summary>
        public BrokerAccount this[string name]
        {
            get
            {
                return this.m_list[name];
            }
        }

        public void Add(BrokerAccount account)
        {
            // The keyed add runs first, so a duplicate name throws before the ordered list
            // changes, keeping both structures in step.
            this.m_list.Add(account.Name, account);
            this.m_value_list.Add(account);
        }
    }
}
