/*
 * Supplies design-time helpers for a PATSAPI component, plus two support types. One editor opens a
 * modal MainForm bound to the edited PATSAPI instance. Another fills a resizable drop-down with
 * that instance's trader account names, sorted. Env maps its public char constants to their field
 * names by reflection. BlockingQueue lets producers add items while a consumer waits, with a
 * timeout, and then takes everything queued at once; a manual-reset event marks the queue as
 * non-empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms.Design;
using Instruments.Browser;
using DrameTix.PS;

namespace PatsApiDesign
{
	internal class PatsApiEditor : UITypeEditor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// The dialog needs an instance to bind to, so without one the base class's edit style
			// applies.
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				IWindowsFormsEditorService windowsFormsEditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if (windowsFormsEditorService != null)
				{
					MainForm mainForm = new MainForm();
					mainForm.SetProvider(context.Instance as PATSAPI);
					windowsFormsEditorService.ShowDialog(mainForm);
				}
				// The incoming value is returned as given, including when no editor service was
				// found.
				return value;
			}
			return base.EditValue(context, provider, value);
		}
	}
}

namespace TraderAccountSelection
{
	internal class TraderAccountSelectorEditor : ObjectSelectorEditor
	{
		public override bool IsDropDownResizable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			if (context != null && context.Instance != null)
			{
				PATSAPI pATSAPI = context.Instance as PATSAPI;
				selector.Clear();
				System.Collections.Generic.ICollection<TraderAcctStruct> array = pATSAPI.GetTraderAccounts();
				foreach (TraderAcctStruct traderAcctStruct in array)
				{
					// The account name is used as both the node's display text and its value.
					selector.AddNode(traderAcctStruct.TraderAccount, traderAcctStruct.TraderAccount, null);
				}
				selector.Sort();
			}
		}
	}
}

namespace DrameTix.PS
{
	public class Env
	{
		public const char ptGateway = 'G';

		public const char ptClient = 'C';

		public const char ptTestClient = 'T';

		public const char ptTestGateway = 'g';

		public const char ptDemoClient = 'D';

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Collections.Generic.Dictionary<char, string> GetPartyTypeNames()
		{
			System.Collections.Generic.Dictionary<char, string> dictionary = new System.Collections.Generic.Dictionary<char, string>();
			System.Reflection.FieldInfo[] fields = typeof(Env).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			foreach (System.Reflection.FieldInfo fieldInfo in fields)
			{
				if (fieldInfo.FieldType == typeof(char))
				{
					// Keys are case-sensitive, so 'G' maps to "ptGateway" and 'g' to
					// "ptTestGateway"; Add would throw if two constants shared a value.
					dictionary.Add((char)fieldInfo.GetValue(null), fieldInfo.Name);
				}
			}
			return dictionary;
		}
	}
}

namespace BlockingQueues
{
	internal class BlockingQueue<T>
	{
		private System.Collections.Generic.Queue<T> queue;

		private ManualResetEvent itemsAvailable;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BlockingQueue()
		{
			queue = new System.Collections.Generic.Queue<T>();
			itemsAvailable = new ManualResetEvent(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Enqueue(T item)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(queue, ref lockTaken);
				queue.Enqueue(item);
				// The event is set only when the queue goes from empty to one item; it stays set
				// until DequeueAll resets it.
				if (queue.Count == 1)
				{
					itemsAvailable.Set();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(queue);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T[] DequeueAll(TimeSpan timeout)
		{
			// The wait runs outside the lock so producers can still enqueue. On timeout the result
			// is an empty array rather than null.
			if (itemsAvailable.WaitOne(timeout))
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(queue, ref lockTaken);
					T[] array = new T[queue.Count];
					queue.CopyTo(array, 0);
					queue.Clear();
					// The event is reset under the same lock as the clear, so a concurrent Enqueue
					// cannot leave an item unsignalled.
					itemsAvailable.Reset();
					return array;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(queue);
					}
				}
			}
			return new T[0];
		}
	}
}
