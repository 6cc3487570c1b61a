/*
 * A TypeConverter subclass with no members, behaving exactly like its base.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ConverterTypes
{
    class PlazaTypeConverter : TypeConverter
    {
    }
}
