namespace FenleNix.Platform.Models
{
	/// <summary>
	/// A document template of a locker.
	/// </summary>
	public class RecordTemplateModel
	{
		/// <summary>
		/// The Template ID.
		/// </summary>
		public int TemplateID { get; set; }
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The template name.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// The extension of the template's file.
		/// </summary>
		public string FileExtension { get; set; }
	}
}
