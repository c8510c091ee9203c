namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This class stores the Comment Global Options.
	/// </summary>
	public class CommentGlobalOptions
    {
		/// <summary>
		/// Determines whether editing is disabled;
		/// </summary>
		public bool CommentEditDisabled { get; set; }
		/// <summary>
		/// Determines whether deleting is disabled.
		/// </summary>
		public bool CommentDeleteDisabled { get; set; }
	}
}
