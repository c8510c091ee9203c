/*
 * Lists five item kinds for action analysis, from Document (0) to FlowProc (4).
 */
namespace FenleNix.Platform.Enums
{
    public enum ActionAnalysisType
    {
        Document,
        Folder,
        Locker,
        User,
        FlowProc
    }
}
