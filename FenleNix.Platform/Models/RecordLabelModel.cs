namespace FenleNix.Platform.Models
{
	/// <summary>
	/// A document's label: the folder label's fields and values, plus the document it belongs to.
	/// </summary>
	public class RecordLabelModel : FolderLabelModel
	{
		/// <summary>
		/// The Document Index ID.
		/// </summary>
		public int DocumentIndexID { get; set; }
		/// <summary>
		/// The Document ID.
		/// </summary>
		public int DocumentID { get; set; }
	}
}
