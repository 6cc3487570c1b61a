using System;

namespace DrameTix.Data
{
    /// <summary>
    /// Marks a property of a data object that the viewers and editors of a series show.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ViewAttribute : Attribute
    {
    }

    /// <summary>
    /// A shown property that holds a price, so a viewer formats it as prices are displayed.
    /// </summary>
    public class PriceViewAttribute : ViewAttribute
    {
    }
}
