/*
 * A storage location given by its ID, display name and full path.
 */
using Newtonsoft.Json;

namespace FenleNix.Platform.Models
{
    public class StorageModel
    {
        public int StorageID { get; set; }
        public string Name { get; set; }
        public string FullPath { get; set; }
    }
}
