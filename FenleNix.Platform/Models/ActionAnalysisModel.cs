namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides the basic information of an action.
	/// </summary>
	public class ActionAnalysisModel
    {
		/// <summary>
		/// The action taken by.
		/// </summary>
		public string Action { get; set; }
		/// <summary>
		/// The type of analysis that was performed.
		/// </summary>
		public Enums.ActionAnalysisType AuditType { get; set; }
		/// <summary>
		/// The username.
		/// </summary>
		public string Username { get; set; }
		/// <summary>
		/// The fullname of the user performing the action.
		/// </summary>
		public string FullName { get; set; }
		/// <summary>
		/// The Locker ID being accessed.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The Folder ID being accessed.
		/// </summary>
		public int FolderID { get; set; }
		/// <summary>
		/// The Document ID being accessed.
		/// </summary>
		public int DocumentID { get; set; }
		/// <summary>
		/// The Cabinet Name.
		/// </summary>
		public string Cabinet { get; set; }
		/// <summary>
		/// The Folder Name.
		/// </summary>
		public string Folder { get; set; }
		/// <summary>
		/// The document name.
		/// </summary>
		public string Document { get; set; }
		/// <summary>
		/// The date and time the action was taken.
		/// </summary>
		public System.DateTime TimeStamp { get; set; }
	}
}
