namespace ListItems
{
	internal partial class DetailsListItem
	{
		/// <summary>
		/// A row of the given number of cells, all empty, showing the image at imageIndex.
		/// </summary>
		public DetailsListItem(object details, int columns, int imageIndex)
		{
			this.Details = details;
			this.ImageIndex = imageIndex;
			for (int i = 1; i < columns; i++)
			{
				this.SubItems.Add(string.Empty);
			}
		}
	}
}
