/*
 * Lists what a conversation attachment refers to; None is zero, the default.
 */
namespace FenleNix.Platform.Enums
{
    public enum ConversationAttachmentType
    {
        None, 
        Document,
        Folder
    }
}
