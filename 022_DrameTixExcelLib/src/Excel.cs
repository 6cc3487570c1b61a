/*
 * Starts a new Excel instance through COM interop and exposes its window visibility and its
 * workbook collection. It is the root of the wrapper chain: Workbooks leads to Workbook, then
 * WorksheetList, Worksheet and finally Range, each wrapping the interop object one level down.
 */
namespace DrameTix.ExcelLib
{
    public class Excel
    {
        #region Fields
        private global::Interop.Excel.Application application;

        /// <summary>
        /// Built once in the constructor, so Workbooks hands back the same wrapper on every read,
        /// unlike Workbook.Worksheets, which builds a new one each time.
        /// </summary>
        private global::DrameTix.ExcelLib.WorkbookList workbooks;

        #endregion Fields

        #region Methods

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Excel()
        {
            // Creating the ApplicationClass launches an Excel process, so constructing this class
            // has that cost and side effect.
            this.application = new global::Interop.Excel.ApplicationClass();
            this.workbooks = new global::DrameTix.ExcelLib.WorkbookList(this.application.Workbooks);
        }

        #endregion Methods

        #region Properties

        public bool Visible
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.application.Visible;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // An Excel instance started through automation is hidden until this is set to
                // true.
                this.application.Visible = value;
            }
        }

        public global::DrameTix.ExcelLib.WorkbookList Workbooks
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => this.workbooks;
        }

        #endregion Properties
    }
}
