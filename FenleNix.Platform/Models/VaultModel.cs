namespace FenleNix.Platform.Models
{
    /// <summary>
    /// The Vault Information.
    /// </summary>
    public class VaultModel
    {
		/// <summary>
		/// The Vault ID.
		/// </summary>
		public int VaultID { get; set; }
		/// <summary>
		/// The vault name.
		/// </summary>
		public string VaultName { get; set; }
    }
}
