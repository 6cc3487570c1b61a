// Stands in for Excel's automation interop (Interop.Excel): a workbook, its Sheets collection and
// its worksheets, kept in memory.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Interop.Excel
{
    public class Workbook
    {
        private readonly Sheets sheets;
        private int sheetsCreated;

        internal Workbook(Application application, string name)
        {
            this.Application = application;
            this.Name = name;
            this.sheets = new Sheets(this);
            this.ActiveSheet = this.sheets.Insert(0);
        }

        public Application Application { get; }

        public string Name { get; }

        public Sheets Worksheets => this.sheets;

        public object ActiveSheet { get; internal set; }

        /// <summary>
        /// The selection of the workbook's window: a range of the active sheet, or null.
        /// </summary>
        public Range Selection { get; internal set; }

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
        /// Adds Count worksheets before Before, after After, or (both missing) before the active
        /// sheet; the last one added becomes the active sheet and is returned.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            if (Type != Missing.Value && (!(Type is XlSheetType) || (XlSheetType)Type != XlSheetType.xlWorksheet))
                throw new COMException("Only worksheets are stood in.");
            int position;
            if (Before != Missing.Value && Before != null)
                position = this.IndexOf(Before);
            else if (After != Missing.Value && After != null)
                position = this.IndexOf(After) + 1;
            else
                position = this.list.IndexOf((Worksheet)this.workbook.ActiveSheet);
            int count = Count == Missing.Value ? 1 : (int)Count;
            Worksheet sheet = null;
            for (int i = 0; i < count; i++)
                sheet = this.Insert(position + i);
            this.workbook.ActiveSheet = sheet;
            return sheet;
        }

        internal Worksheet Insert(int position)
        {
            Worksheet sheet = new Worksheet(this.workbook, this.workbook.NextSheetName());
            this.list.Insert(position, sheet);
            return sheet;
        }

        private int IndexOf(object sheet)
        {
            int index = this.list.IndexOf(sheet as Worksheet);
            if (index == -1)
                throw new COMException("The sheet is not in this workbook.");
            return index;
        }

        internal bool HasName(string name)
        {
            return this.list.Exists(sheet => string.Equals(sheet.Name, name, System.StringComparison.OrdinalIgnoreCase));
        }

        public int Count => this.list.Count;

        public object this[object Index]
        {
            get
            {
                int index = (int)Index;
                if (index < 1 || index > this.list.Count)
                    throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return this.list[index - 1];
            }
        }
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
        private string name;

        internal Worksheet(Workbook parent, string name)
        {
            this.Parent = parent;
            this.name = name;
            this.pictures = new Pictures(this);
            this.Cells = new Range(this, 0, 0);
        }

        public Workbook Parent { get; }

        /// <summary>
        /// All the cells of the sheet; index it with [row, column] for one cell.
        /// </summary>
        public Range Cells { get; }

        /// <summary>
        /// Excel refuses an empty name, one over 31 characters, one with : \ / ? * [ ] and one
        /// another sheet of the workbook has.
        /// </summary>
        public string Name
        {
            get => this.name;
            set
            {
                if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(new[] { ':', '\\', '/', '?', '*', '[', ']' }) != -1 ||
                    (!string.Equals(value, this.name, System.StringComparison.OrdinalIgnoreCase) && this.Parent.Worksheets.HasName(value)))
                    throw new COMException("That name is already taken or is not a valid sheet name.");
                this.name = value;
            }
        }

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
            if (row < 1 || column < 1 || row > 1048576 || column > 16384)
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            long key = ((long)row << 16) | (uint)column;
            Range cell;
            if (!this.cells.TryGetValue(key, out cell))
                this.cells[key] = cell = new Range(this, row, column);
            return cell;
        }
    }
}
