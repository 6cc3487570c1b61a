/*
 * Lets an expandable object show as a one-line string: conversion is offered only to string, and
 * the result is the value's ToString text, or an empty string for null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
namespace DrameTix.Providers.Converters
{
	internal class ExpandableObjectStringConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string);
		}

		/// <summary>
		/// Ignores destinationType and culture, so the result is a string in every case.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value != null)
				return value.ToString();
			return String.Empty;
		}
	}
}
