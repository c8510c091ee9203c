namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides the necessary information needed for the security modal.
	/// </summary>
	public class SecurityModel
    {
		/// <summary>
		/// The security number.
		/// </summary>
		public int SecurityNumber { get; set; }
		/// <summary>
		/// The Security name.
		/// </summary>
		public string Name { get; set; }
	}
}
