/*
 * Holds a pair of DateTime bounds for a time span. The constructor rejects a span whose end comes
 * before its begin and accepts equal bounds as a zero-length span. The Begin and End properties
 * then read or replace each bound directly.
 */
namespace DrameTix.Simulation {

	
	public class Interval 
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
		public Interval(System.DateTime begin, System.DateTime end) 
		{
			// The comparison is strict: begin 10:00 with end 09:00 throws ArgumentException, while
			// begin and end both at 10:00 pass.
			if (end < begin) 
			{
				throw new System.ArgumentException(HiddenStrings.ResourceStrings.GetString(2416));
			}
			this.begin = begin;
			this.end = end;
		}

		
		public System.DateTime Begin 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.begin; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { this.begin = value; }
		}

		
		public System.DateTime End 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return this.end; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
			set { this.end = value; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString() 
		{
			// The text comes from the resource table and contains neither the begin nor the end
			// value.
			return HiddenStrings.ResourceStrings.GetString(2486);
		}

		System.DateTime begin;
		System.DateTime end;
	}

}
