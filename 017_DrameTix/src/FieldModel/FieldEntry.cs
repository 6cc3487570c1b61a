/*
 * Name and value pair, set only in the constructor, built per stored field by ToFieldArray.
 */
namespace FieldModel
{
  internal class FieldEntry
  {
    public string Name { get; private set; }

    public object Value { get; private set; }

    public FieldEntry(string name, object value)
    {
      this.Name = name;
      this.Value = value;
    }
  }
}
