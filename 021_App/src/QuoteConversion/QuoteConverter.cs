/*
 * Tracks a single best bid and best ask, and emits a quote whenever action '0' sets either side
 * while both prices are known. Action '2' resets that side's price to NaN without emitting, and
 * the sizes are kept. Any other action yields an error object.
 */
using System;
using System.Collections.Generic;
using DrameTix.Data;
using App.MarketData;
using App.MarketData.Snapshots;
using ErrorMessages;

namespace QuoteConversion
{
	internal class QuoteConverter : MarketDataBookBase
	{
		private double bidPrice;

		private double askPrice;

		private int bidSize;

		private int askSize;

		public QuoteConverter()
		{
			// NaN marks a side with no price, and a quote is emitted only when neither side is
			// NaN.
			this.bidPrice = double.NaN;
			this.askPrice = double.NaN;
			this.bidSize = 0;
			this.askSize = 0;
		}

		public override IDataObject[] GetDataObjects()
		{
			List<IDataObject> list = new List<IDataObject>();
			foreach (MarketDataEntry entry in this.entries)
			{
				char updateAction = entry.GetUpdateAction();
				if (updateAction != '0')
				{
					if (updateAction != '2')
					{
						list.Add(new ErrorDataObject(string.Format("Unknown update type {0}", entry.GetUpdateAction())));
					}
					else
					{
						char entryType = entry.GetEntryType();
						if (entryType != '0')
						{
							if (entryType == '1')
							{
								this.askPrice = double.NaN;
							}
						}
						else
						{
							this.bidPrice = double.NaN;
						}
					}
				}
				else
				{
					char entryType = entry.GetEntryType();
					if (entryType != '0')
					{
						if (entryType == '1')
						{
							this.askPrice = entry.GetPrice();
							this.askSize = entry.GetSize();
						}
					}
					else
					{
						this.bidPrice = entry.GetPrice();
						this.bidSize = entry.GetSize();
					}
					// E.g. bid 10 arrives while the ask is still NaN, so nothing is emitted; then
					// ask 11 arrives and a quote of 10 against 11 is added.
					if (!double.IsNaN(this.bidPrice) && !double.IsNaN(this.askPrice))
					{
						list.Add(new Quote(DateTime.MinValue, this.bidPrice, this.bidSize, this.askPrice, this.askSize));
					}
				}
			}
			return list.ToArray();
		}
	}
}
