namespace FenleNix.Platform.Models.SharedItems
{
    /// <summary>
    /// This class is used for identifying who should have access to a specific share outbound item.  You will need the share key
    /// which is described in the SharedItemModel class.
    /// </summary>
    public class ShareAccessModel
    {
        /// <summary>
        /// Pairs an address with the access ID that grants it the share.
        /// </summary>
        public string Email { get; set; }
        public string AccessID { get; set; }
    }
}
