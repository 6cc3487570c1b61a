/*
 * Keeps the latest best bid and ask prices and sizes for one instrument, taken from price
 * subscription fields, and turns them into Quote objects. OnField routes each valid field to
 * UpdatePrice or UpdateSize, and these record a change only when the new value differs from the
 * stored one. BuildQuote returns a Quote only if something changed since the previous build, then
 * clears the flag.
 */
using System;
using System.Runtime.CompilerServices;

using DrameTix.Data;
using DrameTix.Instruments;

using TradingTechnologies.TTAPI;

namespace Trading.Quotes
{
    internal class QuoteBuilder : MultiplierInstruments.MultiplierInstrument
    {
        private double askPrice;

        private double bidPrice;

        private int askSize;

        private int bidSize;

        /// <summary>
        /// Set by the update methods and cleared by BuildQuote; it starts false, so building before
        /// any differing field arrives yields null.
        /// </summary>
        private bool changed;

        private PriceSubscription subscription;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuoteBuilder(DrameTix.FIX.IFIXInstrument instrument, decimal multiplier, PriceSubscription priceSubscription)
            : base(instrument, multiplier)
        {
            SetSubscription(priceSubscription);
            askPrice = 0.0;
            bidPrice = 0.0;
            askSize = 0;
            bidSize = 0;
            changed = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public PriceSubscription GetSubscription()
        {
            return subscription;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetSubscription(PriceSubscription value)
        {
            subscription = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnField(Field field)
        {
            // Fields without a valid value are skipped, leaving the stored values unchanged.
            if (!field.HasValidValue)
            {
                return;
            }
            // Field ids other than the four best bid and ask ones match no case and are ignored.
            switch (field.FieldId)
            {
                case FieldId.BestAskPrice:
                    {
                        UpdatePrice(field, ref askPrice);
                        break;
                    }
                case FieldId.BestBidPrice:
                    {
                        UpdatePrice(field, ref bidPrice);
                        break;
                    }
                case FieldId.BestAskQuantity:
                    {
                        UpdateSize(field, ref askSize);
                        break;
                    }
                case FieldId.BestBidQuantity:
                    {
                        UpdateSize(field, ref bidSize);
                        break;
                    }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePrice(Field field, ref double target)
        {
            // Prices are converted with the inherited Multiplier before comparing, so a repeated
            // converted value does not set changed.
            double value = PriceConverter.ToDouble((Price)field.Value, Multiplier);
            if (target != value)
            {
                target = value;
                changed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSize(Field field, ref int target)
        {
            int value = ((Quantity)field.Value).ToInt();
            if (target != value)
            {
                target = value;
                changed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quote BuildQuote()
        {
            if (!changed)
            {
                return null;
            }
            changed = false;
            // The time is always DateTime.MinValue. For example, after only a bid size update from
            // 0 to 5, the quote carries a bid size of 5 with the unchanged ask values, which may
            // still be 0.
            return new Quote(DateTime.MinValue, bidPrice, bidSize, askPrice, askSize);
        }
    }
}
