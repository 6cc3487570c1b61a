/*
 * Wraps an Excel range, a single cell when it comes from Worksheet.GetRange, so callers can style
 * its font, read or write its contents and select it. Every call goes straight through to the COM
 * object, so each property access is a cross-process call into Excel.
 */
namespace DrameTix.ExcelLib
{
    public class Range
    {
        #region Fields
        private global::Interop.Excel.Range range;

        #endregion Fields

        #region Methods

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Range(global::Interop.Excel.Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// Worksheet.InsertPicture calls this on cell A1 so Excel has a position for the inserted
        /// picture.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Select()
        {
            this.range.Select();
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The font properties have setters only, so callers can apply a style but cannot read back
        /// the current one through this wrapper.
        /// </summary>
        public bool Italic
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.range.Font.Italic = value;
            }
        }

        public bool Bold
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.range.Font.Bold = value;
            }
        }

        public bool Underline
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.range.Font.Underline = value;
            }
        }

        /// <summary>
        /// Value2 skips the Date and Currency conversions that Range.Value applies, so a date cell
        /// reads back as its serial number in a double, not as a DateTime.
        /// </summary>
        public object Value
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.range.Value2;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.range.Value2 = value;
            }
        }

        #endregion Properties
    }
}
