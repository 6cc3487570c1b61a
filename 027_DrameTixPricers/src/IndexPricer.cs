/*
 * Prices a composite instrument as the signed, ratio-weighted sum of its legs' prices, either
 * current or at a given time. Legs with side '1' or '3' add to the total, legs with side '2' or
 * '5' subtract, and any other side throws. Volatility and every Greek return zero, and all members
 * are virtual.
 */
using System;

using DrameTix.FIX;
using DrameTix.Instruments;

namespace DrameTix.Pricers {
	public class IndexPricer : IPricer {

		public virtual double Price(Instrument instrument) {
			double price = 0.0;

			// Example: 2 of A at 10 on side '1' and 1 of B at 4 on side '2' give 2*10 - 1*4 = 16;
			// no legs gives 0.
			foreach (Leg leg in instrument.Legs) {
				switch (leg.LegSide) {
					case '1':
					case '3':
						price += leg.LegRatioQty * leg.Instrument.Price();
						break;
					case '2':
					case '5':
						price -= leg.LegRatioQty * leg.Instrument.Price();
						break;
					default:
						// One unknown side aborts the whole price; the message names the
						// composite, the side and the leg symbol.
						throw new ApplicationException(instrument.Symbol + ": " + leg.LegSide + " for " + leg.Instrument.Symbol);
				}
			}

			return price;
		}

		public virtual double Volatility(Instrument instrument) { return 0; }
		public virtual double Delta(Instrument instrument) { return 0; }
		public virtual double Gamma(Instrument instrument) { return 0; }
		public virtual double Theta(Instrument instrument) { return 0; }
		public virtual double Vega(Instrument instrument) { return 0; }
		public virtual double Rho(Instrument instrument) { return 0; }

		/// <summary>
		/// Same sum as the current-price overload, but each leg is priced at dateTime.
		/// </summary>
		public virtual double Price(Instrument instrument, DateTime dateTime) {
			double price = 0;

			foreach (Leg leg in instrument.Legs) {
				switch (leg.LegSide) {
					case '1':
					case '3':
						price += leg.LegRatioQty * leg.Instrument.Price(dateTime);
						break;
					case '2':
					case '5':
						price -= leg.LegRatioQty * leg.Instrument.Price(dateTime);
						break;
					default:
						throw new ApplicationException(instrument.Symbol + ": " + leg.LegSide + " for " + leg.Instrument.Symbol);
				}
			}

			return price;
		}

		public virtual double Volatility(Instrument instrument, DateTime dateTime1, DateTime dateTime2) { return 0; }
		public virtual double Delta(Instrument instrument, DateTime dateTime) { return 0; }
		public virtual double Gamma(Instrument instrument, DateTime dateTime) { return 0; }
		public virtual double Theta(Instrument instrument, DateTime dateTime) { return 0; }
		public virtual double Vega(Instrument instrument, DateTime dateTime) { return 0; }
		public virtual double Rho(Instrument instrument, DateTime dateTime) { return 0; }

	}
}
