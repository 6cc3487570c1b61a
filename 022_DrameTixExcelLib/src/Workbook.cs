/*
 * Wraps one Excel workbook so callers can reach its sheets.
 */
namespace DrameTix.ExcelLib
{
    public class Workbook
    {
        #region Fields
        private global::Interop.Excel.Workbook workbook;

        #endregion Fields

        #region Methods

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Workbook(global::Interop.Excel.Workbook workbook)
        {
            this.workbook = workbook;
        }

        #endregion Methods

        #region Properties

        public global::DrameTix.ExcelLib.WorksheetList Worksheets
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Each read builds a fresh WorksheetList over the workbook's sheet collection, so
                // two reads give different wrapper objects over the same underlying sheets.
                return new global::DrameTix.ExcelLib.WorksheetList(this.workbook.Worksheets);
            }
        }

        #endregion Properties
    }
}
