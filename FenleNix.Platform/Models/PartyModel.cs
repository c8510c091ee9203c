/*
 * Holds one entry's ID and name, whether it is a group, and a user's full name.
 */
namespace FenleNix.Platform.Models
{
    public class PartyModel
    {
        public int UniqueID { get; set; }
        public string ItemName { get; set; }
        public bool IsGroup { get; set; }
        public string UserFullName { get; set; }
    }
}
