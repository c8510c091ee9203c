/*
 * Describes one saved version of a document: its number and ID, the document it belongs to, who
 * created it and when, and a note.
 */
using System;
namespace FenleNix.Platform.Models
{
    public class DocumentVersionModel
    {
        public int VersionNumber { get; set; }
        public int VersionID { get; set; }
        public int DocumentID { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedByUserName { get; set; }
        public string CreatedByFullName { get; set; }
        public string Note { get; set; }
    }
}
