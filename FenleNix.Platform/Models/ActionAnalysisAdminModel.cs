namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides the basic information about an action by an Admin.
	/// </summary>
	public class ActionAnalysisAdminModel
    {
		/// <summary>
		/// The user id of the user performing the action.
		/// </summary>
		public int UserID { get; set; }
		/// <summary>
		/// The username of the user performing the action.
		/// </summary>
		public string Username { get; set; }
		/// <summary>
		/// The fullname of the user performing the action.
		/// </summary>
		public string FullName { get; set; }
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The date and time of when this action occured.
		/// </summary>
		public System.DateTime TimeStamp { get; set; }
		/// <summary>
		/// The section of management the action was performed in.
		/// </summary>
		public Enums.ManagementSection Section { get; set; }
		/// <summary>
		/// The action string.
		/// </summary>
		public string Action { get; set; }
	}
}
