namespace FenleNix.Platform.Models
{
    /// <summary>
    /// This model provides the necessary information about a document being previewed.
    /// </summary>
    public class PreviewInfoModel
    {
        /// <summary>
        /// Number of available pages.
        /// </summary>
        public int PageCount { get; set; }
        /// <summary>
        /// Total size of the file in bytes.
        /// </summary>
        public long FileSize { get; set; }
    }
}
