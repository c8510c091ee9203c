namespace FenleNix.Platform.Models
{
    /// <summary>
    /// The Record Model: one document in a folder.
    /// </summary>
    public class RecordModel
    {
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The Folder ID.
		/// </summary>
		public int FolderID { get; set; }
		/// <summary>
		/// The Document ID.
		/// </summary>
		public int DocumentID { get; set; }
		/// <summary>
		/// The Category ID.
		/// </summary>
		public int CategoryID { get; set; }
		/// <summary>
		/// The document name.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// The file extension, with or without its dot.
		/// </summary>
		public string DocExtension { get; set; }
		/// <summary>
		/// The Status ID.
		/// </summary>
		public int StatusID { get; set; }
		/// <summary>
		/// The size of the file in bytes.
		/// </summary>
		public long SizeBytes { get; set; }
		/// <summary>
		/// The name of the security on this document.
		/// </summary>
		public string SecurityName { get; set; }
		/// <summary>
		/// The username of the user that created this document.
		/// </summary>
		public string CreatedByName { get; set; }
		/// <summary>
		/// The date and time this document was created on.
		/// </summary>
		public System.DateTime CreatedOn { get; set; }
		/// <summary>
		/// The username of the user that modified this document.
		/// </summary>
		public string ModifiedByName { get; set; }
		/// <summary>
		/// The date and time this document was modified on.
		/// </summary>
		public System.DateTime ModifiedOn { get; set; }
		/// <summary>
		/// Permission - Allowes to view the document.
		/// </summary>
		public bool AllowView { get; set; }
		/// <summary>
		/// Permission - Allowes to create documents.
		/// </summary>
		public bool AllowCreate { get; set; }
		/// <summary>
		/// Permission - Allowes to edit the document.
		/// </summary>
		public bool AllowEdit { get; set; }
		/// <summary>
		/// Permission - Allowes to delete the document.
		/// </summary>
		public bool AllowDelete { get; set; }
    }
}
