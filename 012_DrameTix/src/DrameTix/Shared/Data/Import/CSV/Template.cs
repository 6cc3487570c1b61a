using System.Collections;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// How to read a kind of CSV file: the separator and header, the data type, where the date and
	/// the symbol come from, how the series are named, and what each column holds. Templates are
	/// saved by name in the template file.
	/// </summary>
	public class Template
	{
		private string name;
		private CSVOptions csvOptions;
		private DataOptions dataOptions;
		private DateOptions dateOptions;
		private SymbolOptions symbolOptions;
		private SeriesOptions seriesOptions;
		private OtherOptions otherOptions;
		private ColumnCollection columns;
		private bool isCompleted;

		public Template()
		{
			this.name = "";
			this.csvOptions = new CSVOptions();
			this.dataOptions = new DataOptions();
			this.dateOptions = new DateOptions();
			this.symbolOptions = new SymbolOptions();
			this.seriesOptions = new SeriesOptions();
			this.otherOptions = new OtherOptions();
			this.columns = new ColumnCollection();
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public CSVOptions CSVOptions
		{
			get { return this.csvOptions; }
			set { this.csvOptions = value; }
		}

		public DataOptions DataOptions
		{
			get { return this.dataOptions; }
			set { this.dataOptions = value; }
		}

		public DateOptions DateOptions
		{
			get { return this.dateOptions; }
			set { this.dateOptions = value; }
		}

		public SymbolOptions SymbolOptions
		{
			get { return this.symbolOptions; }
			set { this.symbolOptions = value; }
		}

		public SeriesOptions SeriesOptions
		{
			get { return this.seriesOptions; }
			set { this.seriesOptions = value; }
		}

		public OtherOptions OtherOptions
		{
			get { return this.otherOptions; }
			set { this.otherOptions = value; }
		}

		public ColumnCollection Columns
		{
			get { return this.columns; }
			set { this.columns = value; }
		}

		/// <summary>
		/// Whether the template had no errors when Validate last ran.
		/// </summary>
		public bool IsCompleted
		{
			get { return this.isCompleted; }
		}

		/// <summary>
		/// Lists what the template lacks to read the data type: the symbol, the date and time, the
		/// values the objects are made of (volume and open interest may be left out), and a custom
		/// series name. Sets IsCompleted when the list is empty.
		/// </summary>
		public string[] Validate()
		{
			ArrayList errors = new ArrayList();
			ColumnType present = ColumnType.Skipped;
			foreach (Column column in this.columns)
				present |= column.ColumnType;

			if (this.symbolOptions.Option == SymbolOption.Column && (present & ColumnType.Symbol) == 0)
				errors.Add("The Symbol column is not set");
			if (this.symbolOptions.Option == SymbolOption.Manually && this.symbolOptions.Name == "")
				errors.Add("No symbol is entered");

			DataType dataType = this.dataOptions.DataType;
			if (dataType == DataType.Daily || this.dateOptions.DateType == DateType.Manually)
			{
				ColumnType dateColumn = dataType == DataType.Daily ? ColumnType.Date : ColumnType.Time;
				if ((present & dateColumn) == 0)
					errors.Add("The " + Column.ToString(dateColumn) + " column is not set");
			}
			else if ((present & ColumnType.DateTime) == 0 && (present & (ColumnType.Date | ColumnType.Time)) != (ColumnType.Date | ColumnType.Time))
				errors.Add("Neither the DateTime column nor the Date and Time columns are set");

			ColumnType required;
			switch (dataType)
			{
				case DataType.Trade:
					required = ColumnType.Price | ColumnType.Size;
					break;
				case DataType.Quote:
					required = ColumnType.Bid | ColumnType.BidSize | ColumnType.Ask | ColumnType.AskSize;
					break;
				default:
					required = ColumnType.Open | ColumnType.High | ColumnType.Low | ColumnType.Close;
					break;
			}
			foreach (ColumnType columnType in System.Enum.GetValues(typeof(ColumnType)))
			{
				if (columnType != ColumnType.Skipped && (required & columnType) != 0 && (present & columnType) == 0)
					errors.Add("The " + Column.ToString(columnType) + " column is not set");
			}

			if (this.seriesOptions.Option == SeriesNameOption.Custom && this.seriesOptions.SeriesSuffix == "")
				errors.Add("No series name is entered");

			this.isCompleted = errors.Count == 0;
			return (string[])errors.ToArray(typeof(string));
		}

		/// <summary>
		/// Lists show the template's name.
		/// </summary>
		public override string ToString()
		{
			return this.name;
		}
	}
}
