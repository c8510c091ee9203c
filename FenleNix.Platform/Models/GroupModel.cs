namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides group information.
	/// </summary>
	public class GroupModel
    {
		/// <summary>
		/// The Group ID.
		/// </summary>
		public int GroupID { get; set; }
		/// <summary>
		/// The name of the group.
		/// </summary>
		public string GroupName { get; set; }
		/// <summary>
		/// The date and time the group was created on.
		/// </summary>
		public System.DateTime CreatedOn { get; set; }
		/// <summary>
		/// The user id of the user that created the group.
		/// </summary>
		public int CreatedByUserID { get; set; }
		/// <summary>
		/// The date and time the group was modified on.
		/// </summary>
		public System.DateTime ModifiedOn { get; set; }
		/// <summary>
		/// The user id of the user that modified the group.
		/// </summary>
		public int ModifiedByUserID { get; set; }
	}
}
