/*
 * One folder index entry: a name, a numeric label type and the label's value.
 */
using Newtonsoft.Json;

namespace FenleNix.Platform.Models.FXLinq
{
    public class InjestFolderIndexModel
    {
        public string Name { get; set; }       
        public int LabelType { get; set; }
        public string LabelValue { get; set; }
    }
}
