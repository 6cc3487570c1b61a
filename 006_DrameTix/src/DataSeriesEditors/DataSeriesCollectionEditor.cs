/*
 * Lets a property grid edit a collection of data series: adding an item opens the series picker,
 * which can return several series as one array. The editor then splits such arrays into separate
 * items before the base collection editor receives them.
 */
using System;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;

using DrameTix.Data;

namespace DataSeriesEditors {
	internal class DataSeriesCollectionEditor : CollectionEditor {

		public DataSeriesCollectionEditor(Type type) : base(type) {
		}

		/// <summary>
		/// Only IDataSeries items can be created, and any other type throws. The picker's array is
		/// returned whole, so one add can yield several series, or null if the dialog is not
		/// confirmed.
		/// </summary>
		protected override Object CreateInstance(Type type) {
			if (type == typeof(IDataSeries)) {
				IDataSeries[] dataSeries = null;
				DataSeriesSelection.DataSeriesPickerForm form = new DataSeriesSelection.DataSeriesPickerForm();
				if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					dataSeries = form.GetSelectedSeries();
				}
				form.Dispose();
				return dataSeries;
			} else
				throw new ArgumentException("Type is not IDataSeries" + type.ToString());
		}

		protected override IList GetObjectsFromInstance(Object instance) {
			if (instance == null)
				return null;
			ArrayList arrayList = new ArrayList(instance as ICollection);
			return arrayList;
		}

		/// <summary>
		/// Mono's collection form keeps what CreateInstance returns as one item, without
		/// GetObjectsFromInstance, so the arrays of series are split here too.
		/// </summary>
		protected override Object SetItems(Object editValue, Object[] value) {
			ArrayList arrayList = new ArrayList();
			foreach (Object item in value)
				if (item is ICollection)
					arrayList.AddRange(GetObjectsFromInstance(item));
				else
					arrayList.Add(item);
			return base.SetItems(editValue, arrayList.ToArray());
		}

	}
}
