/*
 * Attaches nine mutable settings to a FIX instrument: three booleans, three doubles and three
 * integers, each with a public getter and setter and no validation. The instrument comes from the
 * base and stays fixed, while any setting can be changed at any time by whoever holds the object.
 */
using InstrumentMessages;
using DrameTix.FIX;
using System.Runtime.CompilerServices;

namespace InstrumentOrders
{
	internal class InstrumentOrder : InstrumentHolder
	{
		private bool enabled;
		private bool active;
		private bool flagged;
		private double weight;
		private int level;
		private double ratio;
		private int count;
		private double threshold;
		private int priority;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InstrumentOrder(IFIXInstrument instrument)
			: base(instrument)
		{
			// Every setting is reset to false or zero here, the same values the runtime already
			// gives new fields, so a fresh object reads as not enabled, not active and not
			// flagged.
			this.SetEnabled(false);
			this.SetActive(false);
			this.SetFlagged(false);
			this.SetWeight(0.0);
			this.SetLevel(0);
			this.SetRatio(0.0);
			this.SetCount(0);
			this.SetThreshold(0.0);
			this.SetPriority(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetEnabled()
		{
			return this.enabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetEnabled(bool value)
		{
			this.enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetActive()
		{
			return this.active;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetActive(bool value)
		{
			this.active = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetFlagged()
		{
			return this.flagged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFlagged(bool value)
		{
			this.flagged = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetWeight()
		{
			return this.weight;
		}

		/// <summary>
		/// Double setters store the value as given, so negative numbers, NaN or infinity are kept
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetWeight(double value)
		{
			this.weight = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetLevel()
		{
			return this.level;
		}

		/// <summary>
		/// Integer setters likewise accept any int, including negatives.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLevel(int value)
		{
			this.level = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetRatio()
		{
			return this.ratio;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRatio(double value)
		{
			this.ratio = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetCount()
		{
			return this.count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCount(int value)
		{
			this.count = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetThreshold()
		{
			return this.threshold;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetThreshold(double value)
		{
			this.threshold = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetPriority()
		{
			return this.priority;
		}

		/// <summary>
		/// The class never compares or combines its settings; each getter just returns what the
		/// matching setter last stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPriority(int value)
		{
			this.priority = value;
		}
	}
}
