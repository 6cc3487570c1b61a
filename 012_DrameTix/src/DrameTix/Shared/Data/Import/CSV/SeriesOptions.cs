/*
 * Mutable holder for how imported series are named: a SeriesNameOption choice and a suffix string.
 * A new instance starts with Standard and an empty suffix. The class itself does nothing with
 * these values; they are only stored and returned.
 */
using System.Runtime.CompilerServices;

#region Using Directives

using System.Windows.Forms;


#endregion

namespace DrameTix.Shared.Data.Import.CSV
{
    public class SeriesOptions
    {
        private SeriesNameOption option;
        /// <summary>
        /// Starts as "" rather than null, so callers can read or append it without a null check.
        /// </summary>
        private string seriesSuffix;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeriesOptions()
        {
            option = SeriesNameOption.Standard;
            seriesSuffix = "";
        }
        public SeriesNameOption Option
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return option; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { option = value; }
        }
        public string SeriesSuffix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return seriesSuffix; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { seriesSuffix = value; }
        }
    }
}
