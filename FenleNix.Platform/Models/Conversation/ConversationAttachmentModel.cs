/*
 * Records an attachment sent in a conversation, with its sender and send time.
 */
using System;

namespace FenleNix.Platform.Models.Conversation
{
    public class ConversationAttachmentModel
    {
        public int AttachmentID { get; set; }
        public int ConversationID { get; set; }
        /// <summary>
        /// Typed as a plain int, not an enum, so any integer is accepted.
        /// </summary>
        public int AttachmentType { get; set; }
        public int SentByUserID { get; set; }
        public DateTime DateTimeSent { get; set; }
    }
}
