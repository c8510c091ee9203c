namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides the parameters for the action analysis search.
	/// </summary>
	public class ActionAnalysisSearchModel
    {
		/// <summary>
		/// The type of search.
		/// </summary>
		public Enums.ActionAnalysisSearch.SearchType SearchType { get; set; }
		/// <summary>
		/// What it will search for.
		/// </summary>
		public Enums.ActionAnalysisSearch.SearchFor SearchFor { get; set; }
		/// <summary>
		/// From date.
		/// </summary>
		public System.DateTime From { get; set; }
		/// <summary>
		/// To date.
		/// </summary>
		public System.DateTime To { get; set; }
		/// <summary>
		/// The type of action it will search for.
		/// </summary>
		public Enums.ActionAnalysisType ActionType { get; set; }
		/// <summary>
		/// The action string to search for.
		/// </summary>
		public string Action { get; set; }
		/// <summary>
		/// The User that will be takin the action.
		/// </summary>
		public UserInformationModel UserModel { get; set; }
	}
}
