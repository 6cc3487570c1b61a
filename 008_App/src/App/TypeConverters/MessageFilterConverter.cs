/*
 * Makes a MessageFilter expand in a property grid into one bool row per known message type, named
 * by the filter and backed by a MessageFilterPropertyDescriptor whose default is false. Without an
 * edit context, or for any other value, it falls back to the base expandable behaviour.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DrameTix.QR;
using App.PropertyBinding;

namespace App.TypeConverters
{
	internal class MessageFilterConverter : ExpandableObjectConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			if (context != null && context.Instance != null && value is MessageFilter)
			{
				MessageFilter messageFilter = (MessageFilter)value;
				PropertyDescriptorCollection propertyDescriptorCollection = new PropertyDescriptorCollection(null);
				foreach (int typeId in messageFilter.GetTypeIds())
				{
					propertyDescriptorCollection.Add(new MessageFilterPropertyDescriptor(typeId, messageFilter.GetName(typeId), false));
				}
				return propertyDescriptorCollection;
			}
			return base.GetProperties(context, value, attributes);
		}
	}
}
