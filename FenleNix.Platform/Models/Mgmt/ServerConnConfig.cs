namespace FenleNix.Platform.Models.Mgmt
{
    /// <summary>
    /// This model represents the Filer Cloud User Configuration File (account_connInfo) with a given connection string, account ID, and path
    /// </summary>
    public class ServerConnConfig
    {
        /// <summary>
        /// Numeric here, while AuthorizationModel carries AccountID as a string.
        /// </summary>
        public int AccountID { get; set; }
        public string ConnSrv { get; set; }
    }
}
