namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// The character that splits a line into fields. There is one instance of each, so two
	/// separators are the same when they are the same object; templates store it by name.
	/// </summary>
	public class Separator
	{
		public static readonly Separator Tab = new Separator("Tab", '\t');
		public static readonly Separator Comma = new Separator("Comma", ',');
		public static readonly Separator Semicolon = new Separator("Semicolon", ';');
		public static readonly Separator Space = new Separator("Space", ' ');

		private string name;
		private char character;

		private Separator(string name, char character)
		{
			this.name = name;
			this.character = character;
		}

		public string DisplayName
		{
			get
			{
				return this.name;
			}
		}

		public override string ToString()
		{
			return this.name;
		}

		/// <summary>
		/// The separator of that name, as ToString gives it; an unknown name throws.
		/// </summary>
		public static Separator Parse(string name)
		{
			foreach (Separator separator in new Separator[] { Tab, Comma, Semicolon, Space })
			{
				if (separator.name == name)
					return separator;
			}
			throw new System.ArgumentException("Unknown separator: " + name);
		}

		/// <summary>
		/// The characters to hand to string.Split.
		/// </summary>
		public static explicit operator char[](Separator separator)
		{
			return new char[] { separator.character };
		}
	}
}
