/*
 * Registry of providers indexed two ways, by name and by id, in two sorted lists that Register
 * keeps in step. Register is the only way to add, and nothing removes. Count, enumeration, CopyTo
 * and the array conversion all follow name order. The typed subclasses recast lookups to execution
 * or historical provider interfaces.
 */
using System;
using System.Collections;
namespace DrameTix.Providers
{
	public class ProviderList : ICollection, IEnumerable
	{
		private SortedList list_by_name;
		private SortedList list_by_id;

		public ProviderList()
		{
			this.list_by_name = new SortedList();
			this.list_by_id = new SortedList();
		}

		public bool IsSynchronized
		{
			get { return list_by_name.IsSynchronized; }
		}

		public int Count
		{
			get { return list_by_name.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			// Copies name-and-provider DictionaryEntry pairs, unlike the enumerator, which yields
			// providers.
			list_by_name.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return list_by_name.SyncRoot; }
		}

		public IEnumerator GetEnumerator()
		{
			return list_by_name.Values.GetEnumerator();
		}

		internal void Register(IProvider provider)
		{
			// Both keys are checked before either Add, so a clash on the id leaves both lists
			// unchanged; names and ids must each be unique.
			if (list_by_name.ContainsKey(provider.Name))
				throw new ArgumentException("Provider already exists " + provider.Name);
			if (list_by_id.Contains(provider.Id))
				throw new ArgumentException("Provider already exists " + provider.Id);
			list_by_name.Add(provider.Name, provider);
			list_by_id.Add(provider.Id, provider);
		}

		public IProvider this[string name]
		{
			// The non-generic SortedList indexer gives null for a missing key, so an unknown name
			// returns null.
			get { return (list_by_name[name] as IProvider); }
		}

		public IProvider this[byte id]
		{
			get { return (list_by_id[id] as IProvider); }
		}

		public bool Contains(string name)
		{
			return list_by_name.ContainsKey(name);
		}

		public bool Contains(byte id)
		{
			return list_by_id.ContainsKey(id);
		}

		public bool Contains(IProvider provider)
		{
			return list_by_name.ContainsValue(provider);
		}

		/// <summary>
		/// Copies the values in name order into a new array, so later changes to the array leave
		/// the list untouched.
		/// </summary>
		public static implicit operator IProvider[](ProviderList list)
		{
			return new ArrayList(list.list_by_name.Values).ToArray(typeof(IProvider)) as IProvider[];
		}
	}

	public class ExecutionProviderList : ProviderList
	{
		internal ExecutionProviderList()
		{
		}

		/// <summary>
		/// Hides the base indexer and returns null when the name is missing or the provider is not
		/// an IExecutionProvider.
		/// </summary>
		public IExecutionProvider this[string name]
		{
			get { return base[name] as IExecutionProvider; }
		}

		public IExecutionProvider this[byte id]
		{
			get { return base[id] as IExecutionProvider; }
		}
	}

	public class HistoricalDataProviderList : ProviderList
	{
		internal HistoricalDataProviderList()
		{
		}

		/// <summary>
		/// Hides the base indexer and returns null when the name is missing or the provider is not
		/// an IHistoricalDataProvider.
		/// </summary>
		public IHistoricalDataProvider this[string name]
		{
			get { return base[name] as IHistoricalDataProvider; }
		}

		public IHistoricalDataProvider this[byte id]
		{
			get { return base[id] as IHistoricalDataProvider; }
		}
	}
}
