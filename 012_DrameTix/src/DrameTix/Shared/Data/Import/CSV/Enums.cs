using System;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// What a column holds. The values are bits, so several kinds can be named at once
	/// (DateTime | Date); Skipped, the column that is not read, is none of them.
	/// </summary>
	[Flags]
	public enum ColumnType
	{
		Skipped = 0,
		Symbol = 0x1,
		DateTime = 0x2,
		Date = 0x4,
		Time = 0x8,
		Price = 0x10,
		Size = 0x20,
		Open = 0x40,
		High = 0x80,
		Low = 0x100,
		Close = 0x200,
		Volume = 0x400,
		OpenInt = 0x800,
		Bid = 0x1000,
		BidSize = 0x2000,
		Ask = 0x4000,
		AskSize = 0x8000
	}

	/// <summary>
	/// The kind of object each line of a file becomes.
	/// </summary>
	public enum DataType
	{
		Daily,
		Bar,
		Trade,
		Quote
	}

	/// <summary>
	/// Where the date of a line comes from: its Date or DateTime column, or the date picked on the
	/// template page.
	/// </summary>
	public enum DateType
	{
		Column,
		Manually
	}

	/// <summary>
	/// Where the symbol of a line comes from: its Symbol column, the file's name, or the name typed
	/// on the template page.
	/// </summary>
	public enum SymbolOption
	{
		Column,
		FileName,
		Manually
	}

	/// <summary>
	/// A series is named after the symbol and the data type's standard suffix, or after the
	/// symbol and the suffix typed on the template page.
	/// </summary>
	public enum SeriesNameOption
	{
		Standard,
		Custom
	}

	public enum EngineState
	{
		Stopped,
		Running,
		Paused,
		Finished
	}

	public enum FileStatus
	{
		Waiting,
		Importing,
		Testing,
		DoneOk,
		DoneError,
		Aborted
	}
}
