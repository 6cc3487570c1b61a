/*
 * Wraps a text message as a data object with settable time and provider fields, letting converters
 * return errors among market data.
 */
using System;
using DrameTix.Data;

namespace ErrorMessages
{
	internal class ErrorDataObject : IDataObject
	{
		private string message;

		public ErrorDataObject(string message)
		{
			this.SetMessage(message);
		}

		public string GetMessage()
		{
			return this.message;
		}

		private void SetMessage(string value)
		{
			this.message = value;
		}

		public DateTime DateTime { get; set; }

		public byte ProviderId { get; set; }
	}
}
