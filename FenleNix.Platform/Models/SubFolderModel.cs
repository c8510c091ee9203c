/*
 * One subfolder node in a tree: it sits in a folder of a locker, points to its parent by ID, and
 * holds its child nodes and a flag for whether the node is expanded.
 */
using System.Collections.Generic;

namespace FenleNix.Platform.Models
{
    public class SubFolderModel
    {
        public int SubFolderID { get; set; }
        public int LockerID { get; set; }
        public int FolderID { get; set; }
        public int ParentSubFolderID { get; set; }

        public string SubFolderName { get; set; }

        public List<SubFolderModel> ChildSubFolders { get; set; }
        public bool IsNodeExpanded { get; set; }
    }
}
