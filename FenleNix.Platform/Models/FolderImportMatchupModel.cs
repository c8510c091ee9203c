namespace FenleNix.Platform.Models
{
	/// <summary>
	/// Matches one column of an imported file to a folder label.
	/// </summary>
	public class FolderImportMatchupModel
	{
		/// <summary>
		/// The column of the file, counted from 0.
		/// </summary>
		public int ColumnNumber { get; set; }
		/// <summary>
		/// The Name of the label the column goes into.
		/// </summary>
		public string LabelName { get; set; }
	}
}
