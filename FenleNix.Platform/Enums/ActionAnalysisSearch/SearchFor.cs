/*
 * Lists whether an action-analysis search covers one user or all users.
 */
namespace FenleNix.Platform.Enums.ActionAnalysisSearch
{
    public enum SearchFor
    {
        SingleUser,
        AllUsers
    }
}
