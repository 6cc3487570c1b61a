// Stands in for Excel's automation interop (Interop.Excel): a range (here the whole sheet or one
// cell) and its font, kept in memory.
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
        /// One cell of the sheet (only the all-cells range is indexed here).
        /// </summary>
        public object this[object RowIndex, object ColumnIndex] => this.worksheet.Cell((int)RowIndex, (int)ColumnIndex);

        public object Select()
        {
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
