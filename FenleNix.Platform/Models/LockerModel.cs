namespace FenleNix.Platform.Models
{
	/// <summary>
	/// The Locker Model: one file cabinet.
	/// </summary>
	public class LockerModel
	{
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The Locker Name.
		/// </summary>
		public string LockerName { get; set; }

		/// <summary>
		/// A list with no display binding shows the cabinet by its name.
		/// </summary>
		public override string ToString()
		{
			return LockerName;
		}
	}
}
