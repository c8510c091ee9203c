using System.Collections.Generic;

namespace FenleNix.Platform.Models
{
	/// <summary>
	/// Sent to create or edit a locker: the locker and its default labels.
	/// </summary>
	public class CreateOrEditLockerModel
	{
		/// <summary>
		/// The locker.
		/// </summary>
		public LockerModel LockerMdl { get; set; }
		/// <summary>
		/// The locker's default labels.
		/// </summary>
		public List<FolderLabelModel> LockerLabels { get; set; }
	}
}
