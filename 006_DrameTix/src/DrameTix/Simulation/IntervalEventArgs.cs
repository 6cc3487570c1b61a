/*
 * Passes one Interval to event handlers. The constructor keeps the given reference, null included,
 * and the read-only Interval property returns it.
 */
namespace DrameTix.Simulation {

	
	public class IntervalEventArgs : System.EventArgs 
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IntervalEventArgs(Interval interval) 
		{
			this.interval = interval;
		}

		
		public Interval Interval 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
			get { return this.interval; }
		}

		Interval interval;
	}

}
