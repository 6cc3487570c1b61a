/*
 * A named list type for FieldList instances that adds no members of its own.
 */
namespace FieldLists
{
    using System.Collections.Generic;
    using Fields;

    internal class FieldListCollection : List<FieldList>
    {
        public FieldListCollection()
        {
        }
    }
}
