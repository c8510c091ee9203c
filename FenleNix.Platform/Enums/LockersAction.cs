/*
 * Lists locker actions, numbered 0 to 2 in declaration order.
 */
namespace FenleNix.Platform.Enums
{
    public enum LockersAction
    {
        AddedLocker,        
        ModifiedCabinet,
        DeletedCabinet        
    }
}
