/*
 * Builds a workbook through the Excel wrapper, then checks each step against Excel's own interop
 * objects. Sheet reaches those objects by reading the wrapper's private application field. Sheet
 * indexes start at 1, as in Excel, so sheets[2] is the sheet that AddLast appended after Sheet1.
 */
using System.Reflection;
using DrameTix.ExcelLib;
using Xunit;

namespace DrameTix.Tests
{
    public class ExcelLibTests
    {
        /// <summary>
        /// Uses Internals.Field to read the non-public instance field named application, and
        /// returns the sheet at that index in the first open workbook.
        /// </summary>
        private static Interop.Excel.Worksheet Sheet(Excel excel, int index)
        {
            Interop.Excel.Application application = Internals.Field<Interop.Excel.Application>(excel, "application");
            return (Interop.Excel.Worksheet)application.Workbooks[1].Worksheets[index];
        }

        [Fact]
        public void WrapperBuildsAWorkbook()
        {
            Excel excel = new Excel();
            excel.Visible = true;
            WorksheetList sheets = excel.Workbooks.Add().Worksheets;
            sheets.AddLast();
            sheets[2].Name = "Prices";
            Range cell = sheets[2].GetRange(2, 3);
            cell.Value = 10.5;
            cell.Bold = true;
            cell.Underline = true;
            sheets[1].Activate();
            sheets[1].InsertPicture("chart.png");

            Assert.True(excel.Visible);
            Assert.Equal(1, excel.Workbooks.Count);
            Assert.Equal(new[] { "Sheet1", "Prices" }, new[] { sheets[1].Name, sheets[2].Name });
            Assert.Equal(10.5, sheets[2].GetRange(2, 3).Value);
            // The font is read through interop rather than through the wrapper, so an Italic of
            // false shows that setting Bold and Underline changed nothing else.
            Interop.Excel.Font font = ((Interop.Excel.Range)Sheet(excel, 2).Cells[2, 3]).Font;
            Assert.Equal(new object[] { true, false, true }, new[] { font.Bold, font.Italic, font.Underline });
            // Passing Missing.Value for the optional index returns the whole collection. Its
            // Item(1) is the picture that InsertPicture placed, and a top left cell of row 1,
            // column 1 shows it was placed at A1.
            Interop.Excel.Picture picture = ((Interop.Excel.Pictures)Sheet(excel, 1).Pictures(Missing.Value)).Item(1);
            Assert.Equal("chart.png", picture.Filename);
            Assert.Equal(new[] { 1, 1 }, new[] { picture.TopLeftCell.Row, picture.TopLeftCell.Column });
        }
    }
}
