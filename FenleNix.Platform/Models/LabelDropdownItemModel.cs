namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model is used to embed all needed info on drop down items when available.
	/// </summary>
	public class LabelDropdownItemModel
    {
		/// <summary>
		/// The Unique ID of this drop down item.
		/// </summary>
		public int ListItemID { get; set; }
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The folder label name.
		/// </summary>
		public string FolderLabelName { get; set; }
		/// <summary>
		/// The actual list item.
		/// </summary>
		public string ListItem { get; set; }
	}
}
