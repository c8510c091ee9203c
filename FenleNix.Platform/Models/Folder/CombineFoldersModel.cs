/*
 * Names a locker, a master folder, and a list of slave folder IDs.
 */
using System.Collections.Generic;

namespace FenleNix.Platform.Models.Folder
{
    public class CombineFoldersModel
    {
        public CombineFoldersModel()
        {
            // The list starts empty so callers can add IDs without a null check.
            SlaveFolderIDs = new List<int>();
        }
        public int LockerID { get; set; }
        public int MasterFolderID { get; set; }
        public List<int> SlaveFolderIDs { get; set; }
    }
}
