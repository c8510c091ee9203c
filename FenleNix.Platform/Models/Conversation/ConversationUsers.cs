/*
 * Links one user to one conversation, with the time that user was added.
 */
using System;

namespace FenleNix.Platform.Models.Conversation
{
    public class ConversationUsers
    {
        public int ConversationUsersID { get; set; }
        public int ConversationID { get; set; }
        public int UserID { get; set; }
        public DateTime DateTimeAdded { get; set; }
    }
}
