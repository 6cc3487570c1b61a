using System.IO;

namespace DrameTix.Shared.Data.Import.TAQ
{
	public enum DataFormatVersion
	{
		Version1,
		Version2
	}

	public enum DataType
	{
		Quotes,
		Trades
	}

	/// <summary>
	/// Which symbols of the index are imported: all of them (instruments not defined are created),
	/// those whose instrument is defined, or those chosen.
	/// </summary>
	public enum SymbolOption
	{
		All,
		Existents,
		Custom
	}

	/// <summary>
	/// What a TAQ import reads: the data file and its index, the format version of the records,
	/// whether they are quotes or trades, and which symbols.
	/// </summary>
	public class ImportSettings
	{
		private FileInfo taqDataFile;
		private FileInfo taqIndexFile;
		private DataFormatVersion dataFormatVersion;
		private DataType dataType;
		private SymbolOption symbolOption;
		private string[] symbols;

		public FileInfo TAQDataFile
		{
			get { return this.taqDataFile; }
			set { this.taqDataFile = value; }
		}

		public FileInfo TAQIndexFile
		{
			get { return this.taqIndexFile; }
			set { this.taqIndexFile = value; }
		}

		public DataFormatVersion DataFormatVersion
		{
			get { return this.dataFormatVersion; }
			set { this.dataFormatVersion = value; }
		}

		public DataType DataType
		{
			get { return this.dataType; }
			set { this.dataType = value; }
		}

		public SymbolOption SymbolOption
		{
			get { return this.symbolOption; }
			set { this.symbolOption = value; }
		}

		public string[] Symbols
		{
			get { return this.symbols; }
			set { this.symbols = value; }
		}
	}
}
