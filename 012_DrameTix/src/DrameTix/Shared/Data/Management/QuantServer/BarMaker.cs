using System;

using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Providers;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	/// <summary>
	/// Makes bars of one type and size from the trades of a series, through the offline bar
	/// factory, and adds each bar the factory completes to another series. The bar still open when
	/// the trades end is not complete and is left out.
	/// </summary>
	internal static class BarMaker
	{
		/// <summary>
		/// Refuses the types the offline factory doesn't build: range and session bars, which
		/// the core's BarFactory makes only at the clock's time, not at the trades' own.
		/// </summary>
		public static void CheckBarType(BarType barType)
		{
			if (barType != BarType.Time && barType != BarType.Tick && barType != BarType.Volume)
			{
				throw new NotSupportedException("Bars of type " + barType + " can't be made from trades");
			}
		}

		public static void MakeBars(IDataSeries tradeSeries, IDataSeries barSeries, BarType barType, long barSize)
		{
			OfflineBarFactory factory = new OfflineBarFactory();
			factory.Items.Add(new BarFactoryItem(barType, barSize, true));
			factory.NewBar += delegate (object sender, BarEventArgs args) { barSeries.Add(args.Bar.DateTime, args.Bar); };
			FIXInstrument instrument = new FIXInstrument();
			for (int i = 0; i < tradeSeries.Count; i++)
			{
				factory.OnNewTrade(instrument, (Trade)tradeSeries[i]);
			}
		}
	}
}
