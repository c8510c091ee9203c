/*
 * Carries a folder ID and a security ID, each starting at -1 instead of 0.
 */
namespace FenleNix.Platform.Models.Folder
{
    public class SetFolderAttributesModel
    {
        public SetFolderAttributesModel()
        {
            FolderID = -1;
            SecurityID = -1;
        }
        public int FolderID { get; set; }
        public int SecurityID { get; set; }
    }
}
