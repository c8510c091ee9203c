/*
 * One list entry for a label of a template, keyed by its own unique ID.
 */
using FenleNix.Platform.Enums;
using Newtonsoft.Json;

namespace FenleNix.Platform.Models.Templates
{
    public class TemplatePickCollectionModel
    {
        public int UniqueID { get; set; }
        public int TemplateID { get; set; }
        public string LabelName { get; set; }
        public string ListItem { get; set; }

    }
}
