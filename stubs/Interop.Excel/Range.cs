// Stands in for Excel's automation interop (Interop.Excel): a range (here the whole sheet or one
// cell) and its font, kept in memory.
using System.Runtime.InteropServices;

namespace Interop.Excel
{
    public class Range
    {
        private readonly Worksheet worksheet;

        internal Range(Worksheet worksheet, int row, int column)
        {
            this.worksheet = worksheet;
            this.Row = row;
            this.Column = column;
            this.Font = new Font();
        }

        public Worksheet Worksheet => this.worksheet;

        /// <summary>
        /// 1-based; 0 for the range of all cells.
        /// </summary>
        public int Row { get; }

        public int Column { get; }

        public Font Font { get; }

        /// <summary>
        /// The value as given; a null clears the cell.
        /// </summary>
        public object Value2 { get; set; }

        /// <summary>
        /// One cell of this range, counted from its top-left corner (only the all-cells range is
        /// indexed here).
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                return this.worksheet.Cell((int)RowIndex + (this.Row == 0 ? 0 : this.Row - 1),
                                           (int)ColumnIndex + (this.Column == 0 ? 0 : this.Column - 1));
            }
        }

        /// <summary>
        /// As in Excel, a range can be selected only on its workbook's active sheet.
        /// </summary>
        public object Select()
        {
            if (this.worksheet.Parent.ActiveSheet != this.worksheet)
                throw new COMException("Select method of Range class failed", unchecked((int)0x800A03EC));
            this.worksheet.Parent.Selection = this;
            return true;
        }
    }

    public class Font
    {
        public object Bold { get; set; } = false;

        public object Italic { get; set; } = false;

        public object Underline { get; set; } = false;
    }
}
