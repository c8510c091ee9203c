using System.Collections.Generic;
using FenleNix.Platform.Models.Common;

namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides a combined list of Folders and Documents in a generic class of a FolderModel and DocumentModel.
	/// </summary>
	public class GlobalResultsCombinedModel
    {
		/// <summary>
		/// A list of Folders.
		/// </summary>
		public System.Collections.Generic.List<GlobalResultsFolderModel> Folders { get; set; }
		/// <summary>
		/// A list of Documents.
		/// </summary>
		public List<GlobalResultsDocumentModel> Documents { get; set; }
		/// <summary>
		/// The total number of Folders found.
		/// </summary>
		public int TotalFoundFolders { get; set; }
		/// <summary>
		/// The total number of Documents found
		/// </summary>
		public int TotalFoundDocuments { get; set; }
	}
	/// <summary>
	/// This model provides the needed information about a Global Search Result Folder.
	/// </summary>
	public class GlobalResultsFolderModel
    {
		/// <summary>
		/// The Locker Name.
		/// </summary>
		public string LockerName { get; set; }
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The Folder ID.
		/// </summary>
		public int FolderID { get; set; }
		/// <summary>
		/// The Status ID.
		/// </summary>
		public int StatusID { get; set; }
		/// <summary>
		/// The Status.
		/// </summary>
		public Enums.FolderStatusTypeEnum Status { get; set; }
		/// <summary>
		/// The date and time this Folder was created.
		/// </summary>
		public System.DateTime CreatedOn { get; set; }
		/// <summary>
		/// The username of the user that created this Folder.
		/// </summary>
		public string CreatedBy { get; set; }
		/// <summary>
		/// The date and time this Folder was modified.
		/// </summary>
		public System.DateTime ModifiedOn { get; set; }
		/// <summary>
		/// The username of the user that modified this Folder.
		/// </summary>
		public string ModifiedBy { get; set; }
		/// <summary>
		/// The name of the security for this Folder.
		/// </summary>
		public string SecurityName { get; set; }
		/// <summary>
		/// Display Name 1
		/// </summary>
		public string DisplayName1 { get; set; }
		/// <summary>
		/// Display Name 2
		/// </summary>
		public string DisplayName2 { get; set; }
		/// <summary>
		/// Display Name 3
		/// </summary>
		public string DisplayName3 { get; set; }
		/// <summary>
		/// Display Name 4
		/// </summary>
		public string DisplayName4 { get; set; }
		/// <summary>
		/// Display Name 5
		/// </summary>
		public string DisplayName5 { get; set; }
		/// <summary>
		/// Display Index 1
		/// </summary>
		public string DisplayIndex1 { get; set; }
		/// <summary>
		/// Display Index 2
		/// </summary>
		public string DisplayIndex2 { get; set; }
		/// <summary>
		/// Display Index 3
		/// </summary>
		public string DisplayIndex3 { get; set; }
		/// <summary>
		/// Display Index 4
		/// </summary>
		public string DisplayIndex4 { get; set; }
		/// <summary>
		/// Display Index 5
		/// </summary>
		public string DisplayIndex5 { get; set; }
		/// <summary>
		/// Index Name 1
		/// </summary>
		public string IndexWithName1 { get { return DisplayName1 + ":" + DisplayIndex1; } }
		/// <summary>
		/// Index Name 2
		/// </summary>
		public string IndexWithName2 { get { return DisplayName2 + ":" + DisplayIndex2; } }
		/// <summary>
		/// Index Name 3
		/// </summary>
		public string IndexWithName3 { get { return DisplayName3 + ":" + DisplayIndex3; } }
		/// <summary>
		/// Index Name 4
		/// </summary>
		public string IndexWithName4 { get { return DisplayName4 + ":" + DisplayIndex4; } }
		/// <summary>
		/// Index Name 5
		/// </summary>
		public string IndexWithName5 { get { return DisplayName5 + ":" + DisplayIndex5; } }
	}
	/// <summary>
	/// This model provides the needed information about a Global Search Result Document.
	/// </summary>
	public class GlobalResultsDocumentModel
    {
		/// <summary>
		/// The Locker Name.
		/// </summary>
		public string LockerName { get; set; }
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
		/// The Status ID.
		/// </summary>
		public int StatusID { get; set; }
		/// <summary>
		/// The Status.
		/// </summary>
		public Enums.DocumentStatusTypeEnum Status { get; set; }
		/// <summary>
		/// The document extension.
		/// </summary>
		public string DocExtension { get; set; }
		/// <summary>
		/// The folder's name.
		/// </summary>
		public string FolderName { get; set; }
		/// <summary>
		/// The documents name.
		/// </summary>
		public string DocumentName { get; set; }
		/// <summary>
		/// The date and time this document was created.
		/// </summary>
		public System.DateTime CreatedOn { get; set; }
		/// <summary>
		/// The date and time this document was modified.
		/// </summary>
		public System.DateTime ModifiedOn { get; set; }
		/// <summary>
		/// The username of the user that created this document.
		/// </summary>
		public string CreatedBy { get; set; }
		/// <summary>
		/// The username of the user that modified this document.
		/// </summary>
		public string ModifiedBy { get; set; }
		/// <summary>
		/// The category name.
		/// </summary>
		public string CategoryName { get; set; }
		/// <summary>
		/// The security name.
		/// </summary>
		public string SecurityName { get; set; }
		/// <summary>
		/// The Byte size formatted.
		/// </summary>
		public string SizeBytesFormatted {
			get
			{
				// The zero case is handled here and returns "0 Bytes"; every other size goes to
				// ToSize.
				if (SizeBytes == 0)
				{
					return "0 Bytes";
				}
				else
				{
					// Negative sizes also go to ToSize, since only zero is caught above.
					return SizeBytes.ToSize();
				}
			}
		}
		/// <summary>
		/// The size in bytes.
		/// </summary>
		public long SizeBytes { get; set; }
		/// <summary>
		/// Display Name 1
		/// </summary>
		public string DisplayName1 { get; set; }
		/// <summary>
		/// Display Name 2
		/// </summary>
		public string DisplayName2 { get; set; }
		/// <summary>
		/// Display Name 3
		/// </summary>
		public string DisplayName3 { get; set; }
		/// <summary>
		/// Display Name 4
		/// </summary>
		public string DisplayName4 { get; set; }
		/// <summary>
		/// Display Name 5
		/// </summary>
		public string DisplayName5 { get; set; }
		/// <summary>
		/// Display Index 1
		/// </summary>
		public string DisplayIndex1 { get; set; }
		/// <summary>
		/// Display Index 2
		/// </summary>
		public string DisplayIndex2 { get; set; }
		/// <summary>
		/// Display Index 3
		/// </summary>
		public string DisplayIndex3 { get; set; }
		/// <summary>
		/// Display Index 4
		/// </summary>
		public string DisplayIndex4 { get; set; }
		/// <summary>
		/// Display Index 5
		/// </summary>
		public string DisplayIndex5 { get; set; }
		/// <summary>
		/// Index Name 1
		/// </summary>
		public string IndexWithName1 { get { return DisplayName1 + ":" + DisplayIndex1; } }
		/// <summary>
		/// Index Name 2
		/// </summary>
		public string IndexWithName2 { get { return DisplayName2 + ":" + DisplayIndex2; } }
		/// <summary>
		/// Index Name 3
		/// </summary>
		public string IndexWithName3 { get { return DisplayName3 + ":" + DisplayIndex3; } }
		/// <summary>
		/// Index Name 4
		/// </summary>
		public string IndexWithName4 { get { return DisplayName4 + ":" + DisplayIndex4; } }
		/// <summary>
		/// Index Name 5
		/// </summary>
		public string IndexWithName5 { get { return DisplayName5 + ":" + DisplayIndex5; } }
		/// <summary>
		/// The Locker Name with TItle.
		/// </summary>
		public string LockerNameWithTitle { get { return "Locker: " + LockerName; } }
		/// <summary>
		/// The Folder Name with TItle.
		/// </summary>
		public string FolderIdx1And2WithTitle { get { return "Folder: " + FolderName; } }
		/// <summary>
		/// The Document Name with TItle.
		/// </summary>
		public string DocumentNameWithTitle { get { return "Document: " + DocumentName; } }
	}
}
