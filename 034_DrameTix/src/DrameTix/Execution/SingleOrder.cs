using System;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace DrameTix.Execution
{
    /// <summary>
    /// An order for one instrument, sent through an execution provider and booked to a
    /// portfolio. Setting the instrument writes its symbol (and its security type, exchange and
    /// currency where it has them) into the order's FIX fields, where providers read them.
    /// </summary>
    public class SingleOrder : NewOrderSingle, IOrder
    {
        private Instrument instrument;
        private IExecutionProvider provider;
        private Portfolio portfolio;

        public SingleOrder()
        {
        }

        public Instrument Instrument
        {
            get { return this.instrument; }
            set
            {
                this.instrument = value;
                if (value == null)
                    return;
                this.Symbol = value.Symbol;
                if (value.ContainsField(FIXFields.SecurityType))
                    this.SecurityType = value.SecurityType;
                if (value.ContainsField(FIXFields.SecurityExchange))
                    this.SecurityExchange = value.SecurityExchange;
                if (value.ContainsField(FIXFields.Currency))
                    this.Currency = value.Currency;
            }
        }

        public IExecutionProvider Provider
        {
            get { return this.provider; }
            set { this.provider = value; }
        }

        public Portfolio Portfolio
        {
            get { return this.portfolio; }
            set { this.portfolio = value; }
        }
    }
}
