/*
 * Lists folder states with the same members and order as the document status values.
 */
namespace FenleNix.Platform.Enums
{
    public enum FolderStatusTypeEnum
    {
        None,
        CheckedOut,
        FlowProced,
        FlowProcedAndCheckedout
    }
}
