/*
 * Describes a conversation: its name, privacy and group flags, creator and modifier, and
 * timestamps.
 */
using System;

namespace FenleNix.Platform.Models.Conversation
{
    public class ConversationModel
    {
        public int ConversationID { get; set; }
        public int CreatedByUserID { get; set; }
        public int ConversationUsersID { get; set; }
        public string ConversationName { get; set; }
        public bool IsConversationPrivate { get; set; }
        public bool IsGroupConversation { get; set; }
        /// <summary>
        /// Non-nullable DateTimes read as DateTime.MinValue when left unset.
        /// </summary>
        public DateTime DateTimeModified { get; set; }
        public DateTime DateTimeCreated { get; set; }
        public int ModifiedByUserID { get; set; }
    }
}
