/*
 * Exposes a FIX security definition to a property grid as read-only properties grouped into
 * categories. The definition's own fields form one category, and each underlying, leg and
 * alternate security ID group gets a category of its own. Each non-null field becomes a
 * FixFieldDescriptor carrying its category name.
 */
using System;
using System.Text;
using DrameTix.FIX;
using System.ComponentModel;

namespace FixDefinitionDescriptors
{
	internal class SecurityDefinitionTypeDescriptor : CustomTypeDescriptor
	{
		private FIXSecurityDefinition definition;

		public SecurityDefinitionTypeDescriptor(FIXSecurityDefinition definition)
		{
			this.definition = definition;
		}

        /// <summary>
        /// The attributes filter is ignored, and a new collection is built on every call.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection propertyDescriptorCollection = new PropertyDescriptorCollection(null);
            this.AddFields(propertyDescriptorCollection, this.definition, StringTable.StringLookup.GetString(20138));
			// The lookup string is formatted with 1 when there are fewer than 10 underlyings and 2
			// otherwise. That result is then formatted with the 1-based index: with 12 underlyings
			// the argument is 2 and the first group gets index 1.
			string format = string.Format(StringTable.StringLookup.GetString(20144), (this.definition.NoUnderlyings < 10) ? 1 : 2);
			for (int i = 0; i < this.definition.NoUnderlyings; i++)
			{
				FIXGroup group = this.definition.GetUnderlyingsGroup(i);
                this.AddFields(propertyDescriptorCollection, group, string.Format(format, i + 1));
			}
			format = string.Format(StringTable.StringLookup.GetString(20190), (this.definition.NoLegs < 10) ? 1 : 2);
			for (int j = 0; j < this.definition.NoLegs; j++)
			{
				FIXGroup group2 = this.definition.GetLegsGroup(j);
                this.AddFields(propertyDescriptorCollection, group2, string.Format(format, j + 1));
			}
			format = string.Format(StringTable.StringLookup.GetString(20222), (this.definition.NoSecurityAltID < 10) ? 1 : 2);
			for (int k = 0; k < this.definition.NoSecurityAltID; k++)
			{
				FIXGroup group3 = this.definition.GetSecurityAltIDGroup(k);
                this.AddFields(propertyDescriptorCollection, group3, string.Format(format, k + 1));
			}
			return propertyDescriptorCollection;
		}

		private void AddFields(PropertyDescriptorCollection properties, FIXGroup group, string category)
		{
			// Fields whose value is null are skipped, so FixFieldDescriptor.PropertyType can
			// safely call GetType on the value.
			foreach (FIXField fIXField in group.Fields)
			{
                object value = fIXField.GetValue();
				if (value != null)
				{
					properties.Add(new FixFieldDescriptors.FixFieldDescriptor(fIXField, category));
				}
			}
		}
	}
}
