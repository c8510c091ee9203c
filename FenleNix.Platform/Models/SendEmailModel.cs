/*
 * An email request whose attachments are given as document IDs rather than file content, with a
 * flag that marks the body as HTML.
 */
using System.Collections.Generic;

namespace FenleNix.Platform.Models
{
    public class SendEmailModel
    {
        public string ToAddress { get; set; }
        public string FromAddress { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool BodyIsHtmlFormat { get; set; }
        public List<int> AttachmentDocumentIDs { get; set; }
    }
}
