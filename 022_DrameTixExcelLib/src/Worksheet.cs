/*
 * Wraps a single worksheet so callers can reach cells by row and column, make the sheet active,
 * insert a picture at its top-left corner and read or change its name. GetRange is the only path
 * from here to Range. InsertPicture depends on the current selection to decide where the picture
 * goes.
 */
using System.Reflection;

namespace DrameTix.ExcelLib
{
    public class Worksheet
    {
        #region Fields
        private global::Interop.Excel.Worksheet worksheet;

        #endregion Fields

        #region Methods

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Worksheet(global::Interop.Excel.Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public global::DrameTix.ExcelLib.Range GetRange(int row, int column)
        {
            // Cells takes row first, then column, both 1-based: GetRange(1, 1) is A1 and
            // GetRange(2, 3) is C2.
            return new global::DrameTix.ExcelLib.Range(this.worksheet.Cells[row, column] as global::Interop.Excel.Range);
        }

        /// <summary>
        /// The cast to _Worksheet selects the Activate method, because the Worksheet interop type
        /// also exposes an Activate event with the same name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Activate()
        {
            ((global::Interop.Excel._Worksheet)this.worksheet).Activate();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InsertPicture(string filename)
        {
            // Pictures.Insert places the picture at the current selection, so A1 is selected first
            // to anchor it at the sheet's top-left.
            this.GetRange(1, 1).Select();
            // Missing.Value fills the optional index argument, so the call returns the sheet's
            // whole Pictures collection.
            global::Interop.Excel.Pictures pictures = this.worksheet.Pictures(Missing.Value) as global::Interop.Excel.Pictures;
            pictures.Insert(filename, Missing.Value);
        }

        #endregion Methods

        #region Properties

        public string Name
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.worksheet.Name;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Excel raises a COM error for names it rejects, such as one already used by
                // another sheet in the workbook or one longer than 31 characters.
                this.worksheet.Name = value;
            }
        }

        #endregion Properties
    }
}
