/*
 * Pairs one group's details with the list of users to add to it.
 */
using System.Collections.Generic;
namespace FenleNix.Platform.Models
{
    public class CreateEditUserGroup
    {
        //Holds Group & Their Users Information.
        public GroupModel GroupModelInformation { get; set; }
        public List<UserInformationModel> UsersToAdd { get; set; }
    }
}
