using FenleNix.Platform.Enums;
using Newtonsoft.Json;

namespace FenleNix.Platform.Models.Templates
{
    /// <summary>
    /// When a user files a document with a template, it is not required but the template can have a FileAction associated to it.
    /// The FileAction will be used immediately after the document is uploaded.  Very useful for custom process fileactions
    /// </summary>
    public class DocTemplatePostFileActionModel
    {
        /// <summary>
        /// Runs right after the upload of a document filed with its template.
        /// </summary>
        public int PostFileActionID { get; set; }
        public int TemplateID { get; set; }
        public int PostFileActionType { get; set; }
        public string Name { get; set; }
        public string PostActionValues { get; set; }

        /// <summary>
        /// A cast with no range check, so an unknown number yields an unnamed enum value rather
        /// than an error.
        /// </summary>
        public FiledEventActions PostFileActionTypeEnum { get { return (FiledEventActions)this.PostFileActionType; } }
    }
}
