/*
 * Holds three FlowProc enums: a filed-event action, a FlowProc status, and the ways a FlowProc can
 * move.
 */
namespace FenleNix.Platform.Enums
{
    public enum FiledEventActions
    {
        FlowProcToStaticUserID
    }

    public enum FlowProcStatusEnum
    {
        New,
        Accessed,
        Rejected
    }

    public enum FlowProcMoveTypeEnum
    {
        ForwardOnly,
        ForwardWithApproval,
        Rejected,
        FileOnly,
        FileWithApproval
    }
}
