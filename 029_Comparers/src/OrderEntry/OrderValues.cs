/*
 * Holds price, fee and quantity figures for one new order as plain read-write values.
 */
using System.Runtime.CompilerServices;

namespace OrderEntry
{
    class OrderValues
    {
        private double price;
        
        private double fee;

        private double quantity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrderValues(DrameTix.FIX.NewOrderSingle order)
        {
            Price = 0.0;
            Fee = 0.0;
            // Price and fee start at zero, and quantity comes from the order's OrderQty. The cast
            // throws InvalidCastException when the order is not a FIXNewOrderSingle.
            Quantity = ((DrameTix.FIX.FIXNewOrderSingle)order).OrderQty;

        }

        /// <summary>
        /// The three properties only read and write their fields and do no checks.
        /// </summary>
        public double Price
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return price;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                price = value;
            }
        }

        public double Fee
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fee;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fee = value;
            }
        }

        public double Quantity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return quantity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                quantity = value;
            }
        }
    }
}
