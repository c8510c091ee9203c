using System.Collections.Generic;

namespace FenleNix.Platform.Models.Reports
{
    /// <summary>
    /// This model is used identidy files that are missing in a specific Locker. Filer will find all folders that do not have
    /// all file names matched inside of Windows OS subfolders, and report those as missing files.  It is a very powerful model
    /// because it can quickly go through a large amount of data.  This is accessible in the Filer desktop app.
    /// </summary>
    public class FindMissItemsModel
    {
        /// <summary>
        /// Limits the missing-file scan to one locker.
        /// </summary>
        public int LockerID { get; set; }
        /// <summary>
        /// Names to check against the files found.
        /// </summary>
        public List<string> DocumentSearchValues { get; set; }        
    }
}
