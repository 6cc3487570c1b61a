// Stands in for Excel's automation interop (Interop.Excel): the application, its Workbooks
// collection and the enums the callers pass. Plain classes that keep the workbooks in memory;
// nothing starts Excel and nothing is saved.
using System.Collections.Generic;

namespace Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    public enum XlSheetType
    {
        xlWorksheet = -4167
    }

    /// <summary>
    /// One Excel instance; it starts hidden with no workbook.
    /// </summary>
    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public bool Visible { get; set; }

        public Workbooks Workbooks => this.workbooks;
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
        private readonly List<Workbook> list = new List<Workbook>();

        /// <summary>
        /// The template is xlWBATWorksheet, the only one callers pass: a workbook with one sheet,
        /// "Sheet1".
        /// </summary>
        public Workbook Add(object Template)
        {
            Workbook workbook = new Workbook();
            this.list.Add(workbook);
            return workbook;
        }

        public Workbook this[object Index] => this.list[(int)Index - 1];

        public int Count => this.list.Count;
    }
}
