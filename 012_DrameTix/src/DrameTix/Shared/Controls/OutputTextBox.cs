/*
 * Extends the Windows Forms TextBox with two bindings to the Win32 SendMessage function; its
 * constructor adds nothing to the base setup.
 */
namespace DrameTix.Shared.Controls
{
	using System;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public class OutputTextBox : TextBox
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, uint lParam);

		/// <summary>
		/// Same entry point, but lParam is marshalled as a string.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, string lParam);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OutputTextBox()
		{
		}
	}
}
