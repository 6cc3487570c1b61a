/*
 * Wraps the application's collection of open workbooks: Add creates a new one, while the indexer
 * and Count read existing ones. Each result is wrapped in a new Workbook, so nothing is cached and
 * repeated lookups yield separate wrappers.
 */
namespace DrameTix.ExcelLib
{
    public class WorkbookList
    {
        #region Fields
        private global::Interop.Excel.Workbooks workbooks;

        #endregion Fields

        #region Methods

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal WorkbookList(global::Interop.Excel.Workbooks workbooks)
        {
            this.workbooks = workbooks;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public global::DrameTix.ExcelLib.Workbook Add()
        {
            // The xlWBATWorksheet template makes Excel create a workbook holding a single
            // worksheet instead of the default sheet count.
            return new global::DrameTix.ExcelLib.Workbook(this.workbooks.Add(global::Interop.Excel.XlWBATemplate.xlWBATWorksheet));
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Excel collections are 1-based, so the first workbook is this[1] and the last is
        /// this[Count]. Index 0 or anything above Count makes the COM call throw.
        /// </summary>
        public global::DrameTix.ExcelLib.Workbook this[int index]
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return new global::DrameTix.ExcelLib.Workbook(this.workbooks[index]);
            }
        }

        public int Count
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Read live from Excel on each call, so it reflects workbooks opened or closed
                // since the last read.
                return this.workbooks.Count;
            }
        }

        #endregion Properties
    }
}
