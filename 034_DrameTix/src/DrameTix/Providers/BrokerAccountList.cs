/*
 * Stores broker accounts twice: a list keeps insertion order for the int indexer and enumeration,
 * and a name-keyed SortedList serves the string indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DrameTix.Providers {
	public class BrokerAccountList : ICollection, IEnumerable {
		SortedList<string, BrokerAccount> dict;
		List<BrokerAccount> list;

		internal BrokerAccountList() {
			dict = new SortedList<string, BrokerAccount>();
			list = new List<BrokerAccount>();
		}

		public void CopyTo(Array array, int index) {
			list.ToArray().CopyTo(array, index);
		}

		public int Count {
			get { return list.Count; }
		}

		public bool IsSynchronized {
			get { return false; }
		}

		public object SyncRoot {
			get { return null; }
		}

		public IEnumerator GetEnumerator() {
			return list.GetEnumerator();
		}

		public BrokerAccount this[int index] {
			get { return list[index]; }
		}

		public BrokerAccount this[string name] {
			get { return dict[name]; }
		}

		/// <summary>
		/// Adds to the dictionary first, so a duplicate name throws ArgumentException before the
		/// list is touched and both stores stay the same size.
		/// </summary>
		public void Add(BrokerAccount account) {
			dict.Add(account.Name, account);
			list.Add(account);
		}
	}
}
