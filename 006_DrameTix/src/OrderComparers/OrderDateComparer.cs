/*
 * Orders list-view rows chronologically: both arguments are cast to OrderListViewItem and their
 * order entries' DateTime values compared, so earlier orders sort first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using OrderListItems;

namespace OrderComparers
{
    class OrderDateComparer : IComparer
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
        public int Compare (object x, object y)
        {
            OrderListViewItem item1 = (OrderListViewItem) x;
            OrderListViewItem item2 = (OrderListViewItem) y;
            return DateTime.Compare (item1.GetOrderEntry ().DateTime, item2.GetOrderEntry ().DateTime);
        }
    }
}
