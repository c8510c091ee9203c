using System;
using System.Linq;

namespace FenleNix.Platform.Models.SharedItems
{
    /// <summary>
    /// This is an object that is used for new outbound shares.  Once the fxserver has processed through this import from the client portal, a SourceShareKey is available.
    /// New shares can be created from this object.  The Email field should be split by semi-colon and comma.
    /// </summary>
    public class SharedItemModel
    {
        /// <summary>
        /// The Email field may hold several addresses split by ';' or ','.
        /// </summary>
        public Int32 ShareItemID { get; set; }

        public string AccountID { get; set; }
        
        public string SourceShareKey { get; set; }

        public Int32 DocumentID { get; set; }
        public string DocExtension { get; set; }

        public string FolderName { get; set; }

        public string DocumentName { get; set; }

        public DateTime SharedOn { get; set; }

        /// <summary>
        /// Raw address list as entered, not yet split.
        /// </summary>
        public string Email { get; set; }
        public string SharedByName { get; set; }
        public int SharedByID { get; set; }


        /// <summary>
        /// DateTime.MinValue when the item has never been opened.
        /// </summary>
        public DateTime LastAccessedOn { get; set; }
        public DateTime FirstAccessedOn { get; set; }



    }
}
