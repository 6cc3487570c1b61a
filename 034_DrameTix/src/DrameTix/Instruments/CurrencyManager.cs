using System;
using System.Collections.Generic;

namespace DrameTix.Instruments
{
    public static class CurrencyManager
    {
        private static CurrencyList currencies = new CurrencyList();

        /// <summary>
        /// Every currency created, in the order created.
        /// </summary>
        public static CurrencyList Currencies
        {
            get { return currencies; }
        }
    }

    public class CurrencyList
    {
        private List<Currency> list = new List<Currency>();

        internal CurrencyList()
        {
        }

        public void Add(Currency currency)
        {
            lock (list)
                list.Add(currency);
        }
    }

    public interface ICurrencyConverter
    {
        double Convert(double amount, Currency fromCurrency, Currency toCurrency);

        double Convert(double amount, Currency fromCurrency, Currency toCurrency, DateTime dateTime);
    }

    /// <summary>
    /// The default converter. It holds no rates: an amount keeps its value within one currency,
    /// and converting between two currencies throws until Currency.Converter is set to a
    /// converter that knows the rates.
    /// </summary>
    public class CurrencyConverter : ICurrencyConverter
    {
        public double Convert(double amount, Currency fromCurrency, Currency toCurrency)
        {
            if (fromCurrency.Code == toCurrency.Code)
                return amount;
            throw new InvalidOperationException("No rate from " + fromCurrency.Code + " to " + toCurrency.Code);
        }

        public double Convert(double amount, Currency fromCurrency, Currency toCurrency, DateTime dateTime)
        {
            return this.Convert(amount, fromCurrency, toCurrency);
        }
    }
}
