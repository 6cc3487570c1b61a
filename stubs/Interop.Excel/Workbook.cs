// Stands in for Excel's automation interop (Interop.Excel): a workbook, its Sheets collection and
// its worksheets, kept in memory.
using System.Collections.Generic;
using System.Reflection;

namespace Interop.Excel
{
    public class Workbook
    {
        private readonly Sheets sheets;
        private int sheetsCreated;

        internal Workbook()
        {
            this.sheets = new Sheets(this);
            this.ActiveSheet = this.sheets.Insert(0);
        }

        public Sheets Worksheets => this.sheets;

        internal Worksheet ActiveSheet { get; set; }

        /// <summary>
        /// The selection of the workbook's window: a range, or null.
        /// </summary>
        internal Range Selection { get; set; }

        /// <summary>
        /// Like Excel, names new sheets "Sheet1", "Sheet2", ... counting every sheet made.
        /// </summary>
        internal string NextSheetName()
        {
            return "Sheet" + (++this.sheetsCreated);
        }
    }

    /// <summary>
    /// The sheets of a workbook, 1-based.
    /// </summary>
    public class Sheets
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> list = new List<Worksheet>();

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>
        /// Adds one worksheet after After or, with After missing, before the active sheet; it
        /// becomes the active sheet. Callers pass Before missing, a count of 1 and xlWorksheet.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            int position = After == Missing.Value
                ? this.list.IndexOf(this.workbook.ActiveSheet)
                : this.list.IndexOf((Worksheet)After) + 1;
            Worksheet sheet = this.Insert(position);
            this.workbook.ActiveSheet = sheet;
            return sheet;
        }

        internal Worksheet Insert(int position)
        {
            Worksheet sheet = new Worksheet(this.workbook, this.workbook.NextSheetName());
            this.list.Insert(position, sheet);
            return sheet;
        }

        public int Count => this.list.Count;

        public object this[object Index] => this.list[(int)Index - 1];
    }

    public interface _Worksheet
    {
        void Activate();
    }

    /// <summary>
    /// A worksheet: its cells (made on first use and kept), its pictures and its name.
    /// </summary>
    public class Worksheet : _Worksheet
    {
        private readonly Dictionary<long, Range> cells = new Dictionary<long, Range>();
        private readonly Pictures pictures;

        internal Worksheet(Workbook parent, string name)
        {
            this.Parent = parent;
            this.Name = name;
            this.pictures = new Pictures(this);
            this.Cells = new Range(this, 0, 0);
        }

        internal Workbook Parent { get; }

        /// <summary>
        /// All the cells of the sheet; index it with [row, column] for one cell.
        /// </summary>
        public Range Cells { get; }

        public string Name { get; set; }

        public void Activate()
        {
            this.Parent.ActiveSheet = this;
        }

        /// <summary>
        /// Only the form with Index missing is stood in: the whole Pictures collection.
        /// </summary>
        public object Pictures(object Index)
        {
            return this.pictures;
        }

        internal Range Cell(int row, int column)
        {
            long key = ((long)row << 16) | (uint)column;
            Range cell;
            if (!this.cells.TryGetValue(key, out cell))
                this.cells[key] = cell = new Range(this, row, column);
            return cell;
        }
    }
}
