/*
 * Keeps Interval objects in order inside a private ArrayList and forwards every list operation to
 * it. Typed members (Add, Remove, Contains, IndexOf and the Interval indexer) serve normal
 * callers. The explicit IList members accept any object, so code holding the list as an IList can
 * store values of other types. Add(begin, end) builds the Interval first, so its bound check runs
 * before anything is stored.
 */
namespace DrameTix.Simulation {

	
	public class IntervalList : System.Collections.IList 
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public IntervalList() 
		{
			// A new ArrayList is neither read-only nor fixed-size nor synchronized, so IsReadOnly,
			// IsFixedSize and IsSynchronized all report false.
			this.list = new System.Collections.ArrayList();
		}

		
		public bool IsReadOnly 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
			get { return this.list.IsReadOnly; }
		}

		object System.Collections.IList.this[int index]
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.list[index]; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
			set { }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RemoveAt(System.Int32 index) 
		{
			// Throws ArgumentOutOfRangeException when index is negative or not below Count; later
			// items shift down by one.
			this.list.RemoveAt(index);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void System.Collections.IList.Insert(System.Int32 index, System.Object value) 
		{
			this.list.Insert(index, value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void System.Collections.IList.Remove(System.Object value) 
		{
			this.list.Remove(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		System.Boolean System.Collections.IList.Contains(System.Object value) 
		{
			return this.list.Contains(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Clear() 
		{
			this.list.Clear();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		System.Int32 System.Collections.IList.IndexOf(System.Object value) 
		{
			return this.list.IndexOf(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		System.Int32 System.Collections.IList.Add(System.Object value) 
		{
			// Stores the object with no type check and returns the index where it was placed.
			return this.list.Add(value);
		}

		public bool IsFixedSize 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.list.IsFixedSize; }
		}

		public bool IsSynchronized 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
			get { return this.list.IsSynchronized; }
		}

		public int Count 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
			get { return this.list.Count; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public void CopyTo(System.Array array, int index) 
		{
			// Copies the items in list order into array, starting at position index; the array
			// must be able to hold Interval references from that position on.
			this.list.CopyTo(array, index);
		}

		public object SyncRoot 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.list.SyncRoot; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public System.Collections.IEnumerator GetEnumerator() 
		{
			// The enumerator is ArrayList's, so adding or removing items while enumerating makes
			// the next MoveNext throw InvalidOperationException.
			return this.list.GetEnumerator();
		}

		/// <summary>
		/// Uses an as-cast, so an element that is not an Interval (possible through the IList
		/// members) comes back as null instead of throwing. An index outside 0..Count-1 still
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public Interval this[int index] 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.list[index] as Interval; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public void Remove(Interval interval) 
		{
			// Removes only the first match and does nothing when there is none. Matching uses
			// Equals, which Interval does not override, so a different Interval with the same
			// begin and end is not found.
			this.list.Remove(interval);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public bool Contains(Interval interval) 
		{
			// Matching is by reference, as in Remove: for a list holding interval a, Contains(new
			// Interval(a.Begin, a.End)) is false.
			return this.list.Contains(interval);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public int IndexOf(Interval interval) 
		{
			// Returns the first position of that reference, or -1 when it is absent.
			return this.list.IndexOf(interval);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public int Add(Interval interval) 
		{
			return this.list.Add(interval);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int Add(System.DateTime begin, System.DateTime end) 
		{
			// If end is earlier than begin, the Interval constructor throws and the list stays
			// unchanged. Otherwise the new item goes at index Count, for example 3 in a list of
			// three.
			return this.Add(new Interval(begin, end));
		}

		System.Collections.ArrayList list;
	}

}
