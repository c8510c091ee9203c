/*
 * Lists storage-location actions, numbered 0 to 3 in declaration order.
 */
namespace FenleNix.Platform.Enums
{
    public enum StorageAction
    {
        ViewedStorages,
        AddedStorageLocation,
        ModifiedStorageLocation,
        DeleteStorageLocation
    }
}
