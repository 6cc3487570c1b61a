/*
 * Exposes two static OrderManager switches as instance properties for a property grid. Nothing is
 * stored here: getters and setters forward to the static members, so every instance shares the
 * values, and DefaultValue(false) lets the grid mark true as changed.
 */
namespace OrderManagerConfig
{
    using DrameTix.Execution;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    internal class OrderManagerSettings
    {
        [Category("Orders"), DefaultValue(false)]
        public bool RemoveDoneOrders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OrderManager.RemoveDoneOrders;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                OrderManager.RemoveDoneOrders = value;
            }
        }

        [Category("Transactions"), DefaultValue(false)]
        public bool EnablePartialTransactions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OrderManager.EnablePartialTransactions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                OrderManager.EnablePartialTransactions = value;
            }
        }
    }
}
