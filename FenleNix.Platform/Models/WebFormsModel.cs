using System.Collections.Generic;

namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides Web Forms Information.
	/// </summary>
	public class WebFormsModel
    {
		/// <summary>
		/// The Account ID to use.
		/// </summary>
		public string AccountID { get; set; }
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The user id to use where the document will go to.
		/// </summary>
		public int RouteToUserID { get; set; }
		/// <summary>
		/// The template file name to use.
		/// </summary>
		public string TemplateFileNameToUse { get; set; }
		/// <summary>
		/// The name of the document as it will be saved.
		/// </summary>
		public string NameOfDocument { get; set; }
		/// <summary>
		/// The unique folder label name.
		/// </summary>
		public string UniqueFolderLabelName { get; set; }
		/// <summary>
		/// The unique folder value filled out in the form.
		/// </summary>
		public string UniqueFolderValueFromForm { get; set; }
		/// <summary>
		/// The keywords in a list to be added to the document.
		/// </summary>
		public List<UniversalModel> DocIdxs { get; set; }
	}
}
