// Stands in for Excel's automation interop (Interop.Excel): the application, its Workbooks
// collection and the enums the callers pass. Plain classes that keep the workbooks in memory;
// nothing starts Excel and nothing is saved.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167
    }

    public enum XlSheetType
    {
        xlChart = -4109,
        xlDialogSheet = -4116,
        xlExcel4IntlMacroSheet = 4,
        xlExcel4MacroSheet = 3,
        xlWorksheet = -4167
    }

    /// <summary>
    /// One Excel instance; it starts hidden with no workbook.
    /// </summary>
    public class Application
    {
        private readonly Workbooks workbooks;

        public Application()
        {
            this.workbooks = new Workbooks(this);
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks => this.workbooks;

        /// <summary>
        /// The last workbook added.
        /// </summary>
        public Workbook ActiveWorkbook { get; internal set; }

        /// <summary>
        /// The active sheet of the active workbook, or null without a workbook.
        /// </summary>
        public object ActiveSheet => this.ActiveWorkbook?.ActiveSheet;
    }

    /// <summary>
    /// The creatable class of the application, as in the interop.
    /// </summary>
    public class ApplicationClass : Application
    {
    }

    /// <summary>
    /// The application's open workbooks, 1-based like every Excel collection.
    /// </summary>
    public class Workbooks
    {
        private readonly Application application;
        private readonly List<Workbook> list = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// Only the xlWBATWorksheet template is stood in: a workbook with one sheet, "Sheet1",
        /// which becomes the active workbook.
        /// </summary>
        public Workbook Add(object Template)
        {
            if (!(Template is XlWBATemplate) || (XlWBATemplate)Template != XlWBATemplate.xlWBATWorksheet)
                throw new COMException("Only the xlWBATWorksheet template is stood in.");
            Workbook workbook = new Workbook(this.application, "Book" + (this.list.Count + 1));
            this.list.Add(workbook);
            this.application.ActiveWorkbook = workbook;
            return workbook;
        }

        public Workbook this[object Index]
        {
            get
            {
                int index = (int)Index;
                if (index < 1 || index > this.list.Count)
                    throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return this.list[index - 1];
            }
        }

        public int Count => this.list.Count;
    }
}
