/*
 * Lists the two action-analysis search types, User (0) and Management (1).
 */
namespace FenleNix.Platform.Enums.ActionAnalysisSearch
{
    public enum SearchType
    {
        User,
        Management
    }
}
