/*
 * One trace record tied to a locker, folder and document, with its description and the time it was
 * recorded.
 */
using System;

namespace FenleNix.Platform.Models.Trace
{
    public class TraceModel
    {
        public int LockerID { get; set; }
        public int FolderID { get; set; }
        public int DocumentID { get; set; }
        public int TraceID { get; set; }
        public string TraceDescription { get; set; }
        public DateTime TracedOn { get; set; }
    }
}
