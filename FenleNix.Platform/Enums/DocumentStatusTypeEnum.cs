/*
 * Lists document states: None (zero), CheckedOut, FlowProced, or both combined.
 */
namespace FenleNix.Platform.Enums
{
    public enum DocumentStatusTypeEnum
    {
        None,
        CheckedOut,
        FlowProced,
        FlowProcedAndCheckedout
    }
}
