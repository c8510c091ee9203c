/*
 * Describes one filter in an action-analysis search and renders it as a sentence.
 */
namespace FenleNix.Platform.Models.ActionAnalysis
{
    public class SearchActionAnalysisItemModel
    {
        public bool IsGroup { get; set; }
        public string FilterBy { get; set; }
        public string FilterValue { get; set; }

        /// <summary>
        /// Rebuilt on every read; a null FilterValue formats as empty text, giving for example
        /// Filter by 'User' with value ''.
        /// </summary>
        public string FilterDesc { get { return string.Format("Filter by '{0}' with value '{1}'.", FilterBy, FilterValue); } }
    }
}
