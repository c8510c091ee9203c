using FenleNix.Platform.Enums;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace FenleNix.Platform.Models.SharedItems
{
    /// <summary>
    /// This class is used for the Share Outbound portal to get a response back from the share recipient. This is very useful for someone
    /// to get a document returned to them by a client.
    /// </summary>
    public class ShareBackItemModel
    {
        public int SharedBackItemID { get; set; }
        public int ShareOutboundItemID { get; set; }
        public int SharedWithFXUserID { get; set; }
        public string SharedByEmailAddress { get; set; }
        public DateTime SharedBackOn { get; set; }
        public string SharedBackNote { get; set; }
        public string FileName { get; set; }
        public string FileExt { get; set; }
        public long FileSize { get; set; }

        public Int32 OutboundDocumentID { get; set; }

        public string OutboundFolderName { get; set; }
        public string OutboundDocumentName { get; set; }

        /// <summary>
        /// Computed locally and kept out of JSON.
        /// </summary>
        [JsonIgnore]
        public string SanitizedName { get { return GetSanitizedName(); } }

        /// <summary>
        /// Replaces every character invalid in a file name with "_", e.g. "a:b?.pdf" gives
        /// "a_b_.pdf". As a side effect, a null or blank FileName is set to "".
        /// </summary>
        private string GetSanitizedName()
        {
            if (String.IsNullOrWhiteSpace(FileName))
                FileName = "";

            string sanitisedNamePart = FileName;
            foreach (char item in System.IO.Path.GetInvalidFileNameChars())
            {
                sanitisedNamePart = sanitisedNamePart.Replace(item.ToString(), "_");
            }

            return sanitisedNamePart;
        }
    }
}
