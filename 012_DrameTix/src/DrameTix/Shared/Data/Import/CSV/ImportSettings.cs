/*
 * Holds the files to import and the template that ImportPage passes to the engine. It starts with
 * no files and a new Template.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace DrameTix.Shared.Data.Import.CSV
{
    public class ImportSettings
    {

		private FileInfo[] files;

		private Template template;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImportSettings()
		{
			// An empty array rather than null, so ImportPage can read Files.Length before any
			// files are set.
			FileInfo[] files = new FileInfo[0];
			this.files = files;
			this.template = new Template();
		}

		public FileInfo[] Files
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.files;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.files = value;
			}
		}

		public Template Template
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.template;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.template = value;
			}
		}
	}
}
