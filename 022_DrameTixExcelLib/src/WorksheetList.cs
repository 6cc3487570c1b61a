/*
 * Wraps a workbook's sheet collection so callers can add a worksheet before the active sheet or at
 * the end, count the sheets and fetch one as a Worksheet. Indexes are 1-based, as in Excel. The
 * Add methods return nothing, so a caller reaches the new sheet through the indexer afterwards.
 */
using System.Reflection;

namespace DrameTix.ExcelLib
{
    public class WorksheetList
    {
        #region Fields
        private global::Interop.Excel.Sheets sheets;

        #endregion Fields

        #region Methods

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal WorksheetList(global::Interop.Excel.Sheets sheets)
        {
            this.sheets = sheets;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Add()
        {
            // With both Before and After omitted, Excel inserts one new worksheet before the
            // active sheet, which then becomes the active one.
            this.sheets.Add(Missing.Value, Missing.Value, 1, global::Interop.Excel.XlSheetType.xlWorksheet);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddLast()
        {
            // Passing the last sheet as After puts the new sheet at the end: with three sheets,
            // After is sheets[3] and the new sheet becomes sheets[4].
            this.sheets.Add(Missing.Value, this.sheets[this.sheets.Count], 1, global::Interop.Excel.XlSheetType.xlWorksheet);
        }

        #endregion Methods

        #region Properties

        public int Count
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sheets.Count;
            }
        }

        public global::DrameTix.ExcelLib.Worksheet this[int index]
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The sheet collection can also hold chart sheets. For one of those the as-cast
                // yields null, and that null is passed into the Worksheet wrapper.
                return new global::DrameTix.ExcelLib.Worksheet(this.sheets[index] as global::Interop.Excel.Worksheet);
            }
        }

        #endregion Properties
    }
}
