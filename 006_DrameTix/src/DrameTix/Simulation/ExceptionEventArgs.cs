/*
 * Carries an exception inside event arguments. The constructor stores the given reference
 * unchanged, null included, and the read-only Exception property returns it.
 */
namespace DrameTix.Simulation {

	
	public class ExceptionEventArgs : System.EventArgs 
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ExceptionEventArgs(System.Exception exception) 
		{
			this.exception = exception;
		}

		
		public System.Exception Exception 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
			get { return this.exception; }
		}

		System.Exception exception;
	}

}
