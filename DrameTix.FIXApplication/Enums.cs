using System.ComponentModel;
using System.Reflection;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// The session that security definition requests are sent on.
    /// </summary>
    public enum InstrumentServer
    {
        Price,
        Order,
    }

    /// <summary>
    /// How much of the book a market data subscription asks for.
    /// </summary>
    public enum MarketDepthMode
    {
        FullBook,
        TopOfBook,
    }

    /// <summary>
    /// The FIX versions; Description() gives the BeginString (8) of the version.
    /// </summary>
    public enum BeginStringEnum
    {
        [Description("FIX.4.2")]
        FIX42,
        [Description("FIX.4.3")]
        FIX43,
        [Description("FIX.4.4")]
        FIX44,
    }

    public static class BeginStringEnumExtensions
    {
        public static string Description(this BeginStringEnum value)
        {
            FieldInfo field = typeof(BeginStringEnum).GetField(value.ToString());
            return ((DescriptionAttribute)field.GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;
        }
    }
}
