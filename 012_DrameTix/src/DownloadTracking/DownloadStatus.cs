namespace DownloadTracking
{
	/// <summary>
	/// The state of one instrument's download, in the order of the row's status images.
	/// </summary>
	internal enum DownloadStatus
	{
		Pending,
		Downloading,
		Done,
		Error,
		Cancelled
	}
}
