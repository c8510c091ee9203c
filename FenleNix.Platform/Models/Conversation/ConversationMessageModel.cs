/*
 * Holds one conversation message: sender, send time, text, and an optional attachment reference.
 */
using System;

namespace FenleNix.Platform.Models.Conversation
{
    public class ConversationMessageModel
    {
        public int ConversationID { get; set; }
        public int SentByUserID { get; set; }
        public int ConversationUsersID { get; set; }
        public DateTime DateTimeSent { get; set; }
        public string MessageText { get; set; }
        public bool HasAttachment { get; set; }
        /// <summary>
        /// Defaults to 0; nothing here ties it to HasAttachment, so callers keep the two
        /// consistent.
        /// </summary>
        public int AttachmentID { get; set; }
    }
}
