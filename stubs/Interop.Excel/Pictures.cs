// Stands in for Excel's automation interop (Interop.Excel): a worksheet's pictures. The file is
// not read; the picture records its file name and the cell it was anchored at.
using System.Collections.Generic;

namespace Interop.Excel
{
    public class Pictures
    {
        private readonly Worksheet worksheet;
        private readonly List<Picture> list = new List<Picture>();

        internal Pictures(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// 1-based.
        /// </summary>
        public Picture Item(object Index)
        {
            return this.list[(int)Index - 1];
        }

        /// <summary>
        /// Inserts the picture at the selection of its workbook.
        /// </summary>
        public Picture Insert(string Filename, object Converter)
        {
            Picture picture = new Picture(Filename, this.worksheet.Parent.Selection);
            this.list.Add(picture);
            return picture;
        }
    }

    public class Picture
    {
        internal Picture(string filename, Range topLeftCell)
        {
            this.Filename = filename;
            this.TopLeftCell = topLeftCell;
        }

        public string Filename { get; }

        public Range TopLeftCell { get; }
    }
}
