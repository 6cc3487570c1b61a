/*
 * Presents a Contract to component-model consumers as a fixed set of read-only text properties.
 * Most descriptor queries are forwarded to TypeDescriptor for the wrapped contract. GetProperties
 * builds its own collection on the first call and keeps it in a field, so every later call returns
 * the same values captured at that moment.
 */
using System;
using System.ComponentModel;
using OEC.API;
using ReadOnlyProperties;

namespace App.Contracts.Descriptors
{
	internal class ContractDescriptor : ICustomTypeDescriptor
	{
		/// <summary>
		/// The wrapped contract; every forwarded query and every property value is read from it.
		/// </summary>
		private Contract c;
		/// <summary>
		/// Stays null until the first GetProperties call, then holds the cached collection.
		/// </summary>
		private PropertyDescriptorCollection props;

		public ContractDescriptor(Contract c)
		{
			this.c = c;
			props = null;
		}

		#region ICustomTypeDescriptor

		/// <summary>
		/// Passing true to TypeDescriptor skips any custom type descriptor of the contract, so
		/// these lookups use its plain metadata.
		/// </summary>
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(c, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(c, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(c, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(c, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(c, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(c, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(c, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(c, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(c, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attributes filter is never consulted. Values are turned into strings once here,
			// so later changes to the contract do not show until a new descriptor is built.
			if (props == null)
			{
				props = new PropertyDescriptorCollection(null);

				props.Add(new ReadOnlyPropertyDescriptor("Name", c.Name, "Contract"));
				props.Add(new ReadOnlyPropertyDescriptor("ID", c.ID.ToString(), "Contract"));
				props.Add(new ReadOnlyPropertyDescriptor("Exchange", c.Exchange.Name, "Contract"));
				props.Add(new ReadOnlyPropertyDescriptor("Symbol", c.Symbol, "Contract"));
				props.Add(new ReadOnlyPropertyDescriptor("BaseSymbol", c.BaseSymbol, "Contract"));
				props.Add(new ReadOnlyPropertyDescriptor("ContractGroup", c.ContractGroup.Name, "Contract"));
				props.Add(new ReadOnlyPropertyDescriptor("Currency", c.Currency.Name, "Contract"));
                props.Add(new ReadOnlyPropertyDescriptor("Type", c.Type.ToString(), "Contract"));

				// The expiration date is shown in the short date form of the current culture.
				DateTime dt = c.ExpirationDate;
				props.Add(new ReadOnlyPropertyDescriptor("Expiration Date", dt.ToShortDateString(), "Expiration"));
				props.Add(new ReadOnlyPropertyDescriptor("Expiration Month", c.ExpirationMonth.ToString(), "Expiration"));
				props.Add(new ReadOnlyPropertyDescriptor("Month", c.Month.ToString(), "Expiration"));
				props.Add(new ReadOnlyPropertyDescriptor("Year", c.Year.ToString(), "Expiration"));
				props.Add(new ReadOnlyPropertyDescriptor("MonthChar", c.MonthChar.ToString(), "Expiration"));
				props.Add(new ReadOnlyPropertyDescriptor("MonthYear", c.MonthYear, "Expiration"));

				props.Add(new ReadOnlyPropertyDescriptor("ContractSize", c.ContractSize.ToString(), "Method"));
				props.Add(new ReadOnlyPropertyDescriptor("TickSize", c.TickSize.ToString(), "Method"));
				props.Add(new ReadOnlyPropertyDescriptor("PriceFormat", c.PriceFormat.ToString(), "Method"));
				props.Add(new ReadOnlyPropertyDescriptor("PriceMultiplier", c.PriceMultiplier.ToString(), "Method"));

				// The start and stop times use the default TimeSpan format, so half past eight
				// becomes "08:30:00".
				TimeSpan ts = c.StartTime;
				props.Add(new ReadOnlyPropertyDescriptor("Start Time", ts.ToString(), "Zone"));
				TimeSpan ds = c.StopTime;
				props.Add(new ReadOnlyPropertyDescriptor("Stop Time", ds.ToString(), "Zone"));
			}

			return props;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// Returns the same cached collection as the filtered overload.
			return GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every descriptor maps to the wrapped contract, whichever property is asked about.
			return c;
		}

		#endregion
	}
}
