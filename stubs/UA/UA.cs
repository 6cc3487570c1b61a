// Stand-in for CSI's UA COM library (UA.API2Class and its IAPI2 interface), which can't be had
// here: plain classes with the members the CSI provider (020) calls, run in process. It holds a
// small market list (stocks and futures with their delivery months) and answers each market's
// daily history from prices worked out from the symbol and the dates: stocks with a 2:1 split and
// a yearly dividend, futures contracts expiring on the third Friday of their delivery months, and
// the continuous series that roll from one contract to the next. Dates are integers yyyyMMdd,
// contract months yyyyMM, -1 an open end. Nothing is downloaded or read from disk.
using System;
using System.Collections.Generic;
using System.Security;

namespace UA
{
	public interface IAPI2
	{
		short WindowState { get; set; }
		short HoldUAOpenOnClose { get; set; }
		string VersionNumber { get; }
		string ErrorMessage { get; }
		int LastDownloadDate { get; }
		short ApplyStockSplitAdjustments { get; set; }
		short ApplyStockDividendAdjustments { get; set; }
		short PropStockAdjustments { get; set; }
		short PropStockVolumeAdjustments { get; set; }
		short ApplyCommodityAdjustments { get; set; }
		short SkipTotalVolumeAndTotalOpenInterest { get; set; }
		short UseAlternateBackAdjuster { get; set; }
		short FillInCashPrice { get; set; }
		short detrendMethod { get; set; }
		short RoundToTick { get; set; }
		short UseTradeableTick { get; set; }
		short CloseOutOfRangeAdjustmentMethod { get; set; }
		short NumDaysConfirmation { get; set; }
		short IsStock { get; set; }
		string MarketSymbol { get; set; }
		int MarketNumber { get; set; }
		string ValidMonths { get; }
		string PerformXmlCommands(string commands);
		void UpdateDatabase();
		int FindMarketNumber();
		int GetMarketProfile();
		int RetrieveStock(int marketNumber, int fromDate, int toDate);
		int RetrieveContract(int marketNumber, int deliveryMonth, int fromDate, int toDate);
		int RetrieveNthNearestFuture(int marketNumber, short nth, short rollLogic, short rollWhenKnown, short dayOfMonthToRoll, short monthsPriorToRoll, string validMonths, short generateForward, short rollAtLeastNDaysBeforeExpiration, int fromDate, int toDate);
		int RetrieveBackAdjustedContract(int marketNumber, short rollLogic, short rollWhenKnown, short dayOfMonthToRoll, short monthsPriorToRoll, short adjustment, short rollDelta, string validMonths, short generateForward, short rollAtLeastNDaysBeforeExpiration, int fromDate, int toDate);
		int RetrievePerpetualContract(int marketNumber, short monthsAheadToViewMarket, short oiWeighted, short dayOfMonthToRoll, short monthsPriorToRoll, string validMonths, int fromDate, int toDate);
		int RetrieveGannContract(int marketNumber, short deliveryMonthToView, short dayOfMonthToRoll, short monthsPriorToRoll, int fromDate, int toDate);
		int RetrieveOptionSeries(int marketNumber, short isStock, int deliveryMonth, int strike, int fromDate, int toDate);
		int RetrievePutCallRatio(int marketNumber, short isStock, int fromDate, int toDate);
		int CopyRetrievedDataToArray2(int start, out object values, out object prices);
	}

	public interface API2 : IAPI2
	{
	}

	public class API2Class : API2
	{
		/// <summary>The contract month code of a market's cash price.</summary>
		private const int Cash = 54;
		private const string MonthLetters = "FGHJKMNQUVXZ";
		private static readonly DateTime FirstDate = new DateTime(2000, 1, 3);

		private class Market
		{
			public int Number;
			public string Symbol;
			public bool IsStock;
			public string ValidMonths;
			public int Seed;

			public Market(int number, string symbol, bool isStock, string validMonths)
			{
				Number = number;
				Symbol = symbol;
				IsStock = isStock;
				ValidMonths = validMonths;
				foreach (char c in symbol)
					Seed = Seed * 31 + c;
				Seed &= 0xFFFF;
			}
		}

		/// <summary>One day of a series: the prices, and the contract month it was taken from.</summary>
		private class Row
		{
			public DateTime Date;
			public double Open, High, Low, Close;
			public double Volume, OpenInterest;
			public int Delivery;
		}

		private static readonly Market[] markets =
		{
			new Market(1, "ES", false, "HMUZ"),
			new Market(2, "CL", false, "FGHJKMNQUVXZ"),
			new Market(3, "GC", false, "GJMQVZ"),
			new Market(1001, "MSFT", true, ""),
			new Market(1002, "IBM", true, ""),
			new Market(1003, "AAPL", true, "")
		};

		private Market market;
		private List<Row> retrieved = new List<Row>();
		private string errorMessage = "";
		private int lastDownloadDate = ToInt(LastWeekday(DateTime.Today.AddDays(-1)));

		public short WindowState { get; set; }
		public short HoldUAOpenOnClose { get; set; }
		public short ApplyStockSplitAdjustments { get; set; }
		public short ApplyStockDividendAdjustments { get; set; }
		public short PropStockAdjustments { get; set; }
		public short PropStockVolumeAdjustments { get; set; }
		public short ApplyCommodityAdjustments { get; set; }
		public short SkipTotalVolumeAndTotalOpenInterest { get; set; }
		public short UseAlternateBackAdjuster { get; set; }
		public short FillInCashPrice { get; set; }
		public short detrendMethod { get; set; }
		public short RoundToTick { get; set; }
		public short UseTradeableTick { get; set; }
		public short CloseOutOfRangeAdjustmentMethod { get; set; }
		public short NumDaysConfirmation { get; set; }
		public short IsStock { get; set; }
		public string MarketSymbol { get; set; }
		public int MarketNumber { get; set; }

		public string VersionNumber
		{
			get { return "2.10.7"; }
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
		}

		public int LastDownloadDate
		{
			get { return lastDownloadDate; }
		}

		public string ValidMonths
		{
			get { return market == null ? "" : market.ValidMonths; }
		}

		/// <summary>Takes the commands and answers them with an acknowledgement that echoes them.</summary>
		public string PerformXmlCommands(string commands)
		{
			return "<acknowledged>" + SecurityElement.Escape(commands) + "</acknowledged>";
		}

		/// <summary>Brings the data up to the last weekday before today.</summary>
		public void UpdateDatabase()
		{
			errorMessage = "";
			lastDownloadDate = ToInt(LastWeekday(DateTime.Today.AddDays(-1)));
		}

		/// <summary>The number of the market named by MarketSymbol, of the kind IsStock asks for; -1 if none.</summary>
		public int FindMarketNumber()
		{
			Market found = Find(m => m.Symbol.Equals(MarketSymbol, StringComparison.OrdinalIgnoreCase));
			return found == null ? -1 : found.Number;
		}

		/// <summary>Loads the profile of MarketNumber (its symbol and valid months); -1 if there is none of that kind.</summary>
		public int GetMarketProfile()
		{
			Market found = Find(m => m.Number == MarketNumber);
			if (found == null)
				return -1;
			market = found;
			MarketSymbol = found.Symbol;
			return 0;
		}

		public int RetrieveStock(int marketNumber, int fromDate, int toDate)
		{
			return Retrieve(marketNumber, fromDate, toDate, StockDay);
		}

		public int RetrieveContract(int marketNumber, int deliveryMonth, int fromDate, int toDate)
		{
			return Retrieve(marketNumber, fromDate, toDate, (m, day) => deliveryMonth == Cash ? CashDay(m, day) : ContractDay(m, day, deliveryMonth));
		}

		public int RetrieveNthNearestFuture(int marketNumber, short nth, short rollLogic, short rollWhenKnown, short dayOfMonthToRoll, short monthsPriorToRoll, string validMonths, short generateForward, short rollAtLeastNDaysBeforeExpiration, int fromDate, int toDate)
		{
			return Retrieve(marketNumber, fromDate, toDate, (m, day) => ContractDay(m, day, Held(m, day, nth - 1, rollLogic, rollWhenKnown, dayOfMonthToRoll, monthsPriorToRoll, validMonths, rollAtLeastNDaysBeforeExpiration)));
		}

		/// <summary>
		/// The front contract rolled as asked; adjustment 0 moves the prices before each roll by
		/// its gap (back), 1 the prices after it (forward), -1 scales the prices before it (ratio).
		/// </summary>
		public int RetrieveBackAdjustedContract(int marketNumber, short rollLogic, short rollWhenKnown, short dayOfMonthToRoll, short monthsPriorToRoll, short adjustment, short rollDelta, string validMonths, short generateForward, short rollAtLeastNDaysBeforeExpiration, int fromDate, int toDate)
		{
			int count = RetrieveNthNearestFuture(marketNumber, 1, rollLogic, rollWhenKnown, dayOfMonthToRoll, monthsPriorToRoll, validMonths, generateForward, rollAtLeastNDaysBeforeExpiration, fromDate, toDate);
			for (int n = 1; n < count; n++)
			{
				// Each gap is taken from prices no roll has moved yet: forward adjustment moves the
				// prices after a roll, so it takes the rolls from the last back.
				int i = adjustment == 1 ? count - n : n;
				Row previous = retrieved[i - 1], row = retrieved[i];
				if (row.Delivery == previous.Delivery)
					continue;
				// The gap between the new and the old contract: on the roll day's opens, or from the
				// old contract's last close to the new one's close (0) or open.
				Row oldToday = ContractDay(market, row.Date, previous.Delivery), newBefore = ContractDay(market, previous.Date, row.Delivery);
				double from = rollDelta < 0 ? oldToday.Open : previous.Close;
				double to = rollDelta < 0 ? row.Open : rollDelta == 0 ? newBefore.Close : row.Open;
				if (adjustment == 1)
					Shift(i, count, from - to, 1);
				else if (adjustment == 0)
					Shift(0, i, to - from, 1);
				else
					Shift(0, i, 0, to / from);
			}
			return count;
		}

		/// <summary>A constant-maturity price monthsAheadToViewMarket months ahead, weighted between the two contracts around it by days or by open interest.</summary>
		public int RetrievePerpetualContract(int marketNumber, short monthsAheadToViewMarket, short oiWeighted, short dayOfMonthToRoll, short monthsPriorToRoll, string validMonths, int fromDate, int toDate)
		{
			return Retrieve(marketNumber, fromDate, toDate, (m, day) =>
			{
				DateTime target = day.AddMonths(monthsAheadToViewMarket);
				int next = NextDelivery(target, validMonths), before = PreviousDelivery(next, validMonths);
				Row a = ContractDay(m, day, Expiry(before) < day ? next : before), b = ContractDay(m, day, next);
				double wb = oiWeighted > 0 ? b.OpenInterest / Math.Max(1, a.OpenInterest + b.OpenInterest)
					: Math.Max(0, Math.Min(1, (target - Expiry(before)).TotalDays / (Expiry(next) - Expiry(before)).TotalDays));
				return Blend(a, b, wb);
			});
		}

		/// <summary>The contract of one delivery month, rolled to the next year's on dayOfMonthToRoll, monthsPriorToRoll months before its delivery.</summary>
		public int RetrieveGannContract(int marketNumber, short deliveryMonthToView, short dayOfMonthToRoll, short monthsPriorToRoll, int fromDate, int toDate)
		{
			return Retrieve(marketNumber, fromDate, toDate, (m, day) =>
			{
				int year = day.Year;
				while (RollDay(year * 100 + deliveryMonthToView, dayOfMonthToRoll, monthsPriorToRoll, false) <= day)
					year++;
				return ContractDay(m, day, year * 100 + deliveryMonthToView);
			});
		}

		/// <summary>The option of a contract month (or the stock) at strike cents; a negative strike is the put.</summary>
		public int RetrieveOptionSeries(int marketNumber, short isStock, int deliveryMonth, int strike, int fromDate, int toDate)
		{
			return Retrieve(marketNumber, fromDate, toDate, (m, day) =>
			{
				Row under = m.IsStock ? StockDay(m, day) : ContractDay(m, day, deliveryMonth);
				double price = Math.Abs(strike) / 100.0, intrinsic = strike > 0 ? under.Close - price : price - under.Close;
				double value = Math.Round(Math.Max(0, intrinsic) + under.Close * 0.02 * Math.Sqrt(Math.Max(0, (Expiry(deliveryMonth) - day).TotalDays) / 365), 2);
				return new Row { Date = day, Open = value, High = value, Low = value, Close = value, Volume = under.Volume / 10, OpenInterest = under.OpenInterest / 10, Delivery = deliveryMonth };
			});
		}

		public int RetrievePutCallRatio(int marketNumber, short isStock, int fromDate, int toDate)
		{
			return Retrieve(marketNumber, fromDate, toDate, (m, day) =>
			{
				double ratio = Math.Round(0.8 + 0.3 * Math.Sin((day - FirstDate).Days / 7.0 + m.Seed), 2);
				return new Row { Date = day, Open = ratio, High = ratio, Low = ratio, Close = ratio };
			});
		}

		/// <summary>
		/// The retrieved days from start on: values holds the date, the contract month, 0, the
		/// volume and the open interest; prices 0, then open, high, low and close.
		/// </summary>
		public int CopyRetrievedDataToArray2(int start, out object values, out object prices)
		{
			int count = Math.Max(0, retrieved.Count - start);
			int[,] v = new int[5, count];
			double[,] p = new double[5, count];
			for (int i = 0; i < count; i++)
			{
				Row row = retrieved[start + i];
				v[0, i] = ToInt(row.Date);
				v[1, i] = row.Delivery;
				v[3, i] = (int)row.Volume;
				v[4, i] = (int)row.OpenInterest;
				p[1, i] = row.Open;
				p[2, i] = row.High;
				p[3, i] = row.Low;
				p[4, i] = row.Close;
			}
			values = v;
			prices = p;
			return count;
		}

		private Market Find(Predicate<Market> match)
		{
			foreach (Market m in markets)
				if (m.IsStock == (IsStock != 0) && match(m))
					return m;
			return null;
		}

		/// <summary>Each weekday of the range, as day gives it; -1 for a market that is not there.</summary>
		private int Retrieve(int marketNumber, int fromDate, int toDate, Func<Market, DateTime, Row> day)
		{
			retrieved.Clear();
			market = Array.Find(markets, m => m.Number == marketNumber);
			if (market == null)
			{
				errorMessage = "No market " + marketNumber;
				return -1;
			}
			errorMessage = "";
			DateTime last = ToDate(toDate < 0 || toDate > lastDownloadDate ? lastDownloadDate : toDate);
			for (DateTime d = fromDate < 0 ? FirstDate : ToDate(fromDate); d <= last; d = d.AddDays(1))
				if (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday)
					retrieved.Add(day(market, d));
			if (market.IsStock)
				AdjustStock();
			return retrieved.Count;
		}

		/// <summary>A market's cash price: a slow wave around a level worked out from its symbol.</summary>
		private static double CashPrice(Market m, DateTime day)
		{
			double t = (day - FirstDate).Days;
			return (20 + m.Seed % 180) * (1 + 0.25 * Math.Sin(t / 90.0 + m.Seed) + 0.02 * Math.Sin(t * 1.7));
		}

		private static Row CashDay(Market m, DateTime day)
		{
			return Bar(day, CashPrice(m, LastWeekday(day.AddDays(-1))), CashPrice(m, day), 1000000 + m.Seed, 0, Cash);
		}

		/// <summary>
		/// A stock's day as traded: twice the price and half the volume before its 2:1 split, on a
		/// date worked out from its symbol.
		/// </summary>
		private static Row StockDay(Market m, DateTime day)
		{
			double factor = day < SplitDate(m) ? 2 : 1;
			Row row = CashDay(m, day);
			return Bar(day, row.Open * factor, row.Close * factor, row.Volume / factor, 0, 0);
		}

		private static DateTime SplitDate(Market m)
		{
			return FirstDate.AddDays(m.Seed % 6000);
		}

		/// <summary>
		/// The adjustments set for stocks: split (earlier prices halved, volumes doubled) and the
		/// yearly dividend of 2% of the close on the day of the year worked out from the symbol,
		/// taken from earlier prices, proportionally or as an amount.
		/// </summary>
		private void AdjustStock()
		{
			for (int i = 1; i < retrieved.Count; i++)
			{
				Row row = retrieved[i];
				if (ApplyStockSplitAdjustments != 0 && row.Date >= SplitDate(market) && retrieved[i - 1].Date < SplitDate(market))
					Shift(0, i, 0, 0.5, 2);
				if (ApplyStockDividendAdjustments != 0 && row.Date.DayOfYear / 7 != retrieved[i - 1].Date.DayOfYear / 7 && row.Date.DayOfYear / 7 == market.Seed % 52)
				{
					double dividend = retrieved[i - 1].Close * 0.02;
					if (PropStockAdjustments != 0)
						Shift(0, i, 0, 0.98, PropStockVolumeAdjustments != 0 ? 1 / 0.98 : 1);
					else
						Shift(0, i, -dividend, 1);
				}
			}
		}

		/// <summary>A futures contract's day: the cash price with a carry of 0.4% a month to its expiry; its trading peaks some weeks before the expiry.</summary>
		private static Row ContractDay(Market m, DateTime day, int delivery)
		{
			DateTime expiry = Expiry(delivery);
			Func<DateTime, double> price = d => CashPrice(m, d) * (1 + 0.004 * Math.Max(0, (expiry - d).TotalDays) / 30);
			double days = Math.Max(0, (expiry - day).TotalDays);
			return Bar(day, price(LastWeekday(day.AddDays(-1))), price(day), 20000 * days / (1 + days * days / 1600), 90000 * days / (1 + days * days / 3600), delivery);
		}

		private static Row Bar(DateTime day, double open, double close, double volume, double openInterest, int delivery)
		{
			open = Math.Round(open, 2);
			close = Math.Round(close, 2);
			return new Row { Date = day, Open = open, Close = close, High = Math.Round(Math.Max(open, close) * 1.004, 2), Low = Math.Round(Math.Min(open, close) * 0.996, 2), Volume = Math.Round(volume), OpenInterest = Math.Round(openInterest), Delivery = delivery };
		}

		private static Row Blend(Row a, Row b, double wb)
		{
			Func<double, double, double> mix = (x, y) => Math.Round(x * (1 - wb) + y * wb, 2);
			return new Row { Date = a.Date, Open = mix(a.Open, b.Open), High = mix(a.High, b.High), Low = mix(a.Low, b.Low), Close = mix(a.Close, b.Close), Volume = a.Volume + b.Volume, OpenInterest = a.OpenInterest + b.OpenInterest, Delivery = wb < 0.5 ? a.Delivery : b.Delivery };
		}

		/// <summary>Adds offset to, then multiplies by factor, the prices of the rows from..to-1; volume by volumeFactor.</summary>
		private void Shift(int from, int to, double offset, double factor, double volumeFactor = 1)
		{
			for (int i = from; i < to; i++)
			{
				Row row = retrieved[i];
				row.Open = Math.Round((row.Open + offset) * factor, 2);
				row.High = Math.Round((row.High + offset) * factor, 2);
				row.Low = Math.Round((row.Low + offset) * factor, 2);
				row.Close = Math.Round((row.Close + offset) * factor, 2);
				row.Volume = Math.Round(row.Volume * volumeFactor);
			}
		}

		/// <summary>
		/// The contract month held on a day, skip contracts past the front. The front is the first
		/// contract more than rollAtLeastNDaysBeforeExpiration days from expiry; it rolls to the
		/// next one earlier by the rule: -1 to -4 when the next one's open interest, volume, either
		/// or both are larger on NumDaysConfirmation+1 days running (known that day, a day later
		/// when reported, a day earlier when anticipated), -5 and -6 on dayOfMonthToRoll from the
		/// start or end of the month monthsPriorToRoll months before delivery.
		/// </summary>
		private int Held(Market m, DateTime day, int skip, short rollLogic, short rollWhenKnown, short dayOfMonthToRoll, short monthsPriorToRoll, string validMonths, short rollAtLeastNDaysBeforeExpiration)
		{
			int front = NextDelivery(day.AddDays(rollAtLeastNDaysBeforeExpiration + 1), validMonths), next = NextDelivery(Expiry(front).AddDays(1), validMonths);
			bool roll;
			if (rollLogic <= -5)
				roll = RollDay(front, dayOfMonthToRoll, monthsPriorToRoll, rollLogic == -6) <= day;
			else
			{
				roll = true;
				DateTime known = rollWhenKnown == 2 ? day.AddDays(1) : rollWhenKnown == 1 ? day : day.AddDays(-1);
				for (int i = 0; i <= NumDaysConfirmation && roll; i++)
				{
					Row a = ContractDay(m, known.AddDays(-i), front), b = ContractDay(m, known.AddDays(-i), next);
					bool oi = b.OpenInterest > a.OpenInterest, volume = b.Volume > a.Volume;
					roll = rollLogic == -1 ? oi : rollLogic == -2 ? volume : rollLogic == -3 ? oi || volume : oi && volume;
				}
			}
			int held = roll ? next : front;
			for (int i = 0; i < skip; i++)
				held = NextDelivery(Expiry(held).AddDays(1), validMonths);
			return held;
		}

		private static DateTime RollDay(int delivery, int dayOfMonth, int monthsPrior, bool fromEnd)
		{
			DateTime month = new DateTime(delivery / 100, delivery % 100, 1).AddMonths(-monthsPrior);
			return fromEnd ? month.AddMonths(1).AddDays(-Math.Max(1, dayOfMonth)) : month.AddDays(Math.Max(1, dayOfMonth) - 1);
		}

		/// <summary>The first contract month of validMonths (all months if empty) that expires on or after day.</summary>
		private static int NextDelivery(DateTime day, string validMonths)
		{
			for (DateTime month = new DateTime(day.Year, day.Month, 1); ; month = month.AddMonths(1))
				if ((string.IsNullOrEmpty(validMonths) || validMonths.IndexOf(MonthLetters[month.Month - 1]) >= 0) && Expiry(month.Year * 100 + month.Month) >= day)
					return month.Year * 100 + month.Month;
		}

		private static int PreviousDelivery(int delivery, string validMonths)
		{
			DateTime month = new DateTime(delivery / 100, delivery % 100, 1).AddMonths(-1);
			while (!string.IsNullOrEmpty(validMonths) && validMonths.IndexOf(MonthLetters[month.Month - 1]) < 0)
				month = month.AddMonths(-1);
			return month.Year * 100 + month.Month;
		}

		/// <summary>The third Friday of the delivery month.</summary>
		private static DateTime Expiry(int delivery)
		{
			DateTime first = new DateTime(delivery / 100, delivery % 100, 1);
			return first.AddDays(((int)DayOfWeek.Friday - (int)first.DayOfWeek + 7) % 7 + 14);
		}

		private static DateTime LastWeekday(DateTime day)
		{
			while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
				day = day.AddDays(-1);
			return day;
		}

		private static int ToInt(DateTime day)
		{
			return day.Year * 10000 + day.Month * 100 + day.Day;
		}

		private static DateTime ToDate(int date)
		{
			return new DateTime(date / 10000, date / 100 % 100, date % 100);
		}
	}
}
