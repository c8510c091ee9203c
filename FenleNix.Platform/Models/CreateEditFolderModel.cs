using System.Collections.Generic;

namespace FenleNix.Platform.Models
{
	/// <summary>
	/// Sent to create or edit a folder: the folder and its labels in one body.
	/// </summary>
	public class CreateEditFolderModel
	{
		/// <summary>
		/// The folder.
		/// </summary>
		public FolderModel FolderMdl { get; set; }
		/// <summary>
		/// The folder's labels.
		/// </summary>
		public List<FolderLabelModel> FolderIndexes { get; set; }
	}
}
