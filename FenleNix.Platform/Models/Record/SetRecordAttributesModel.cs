/*
 * Carries document, category and security IDs; the constructor sets each to -1, so an unset value
 * differs from the int default 0.
 */
namespace FenleNix.Platform.Models.Record
{
    public class SetRecordAttributesModel
    {
        public SetRecordAttributesModel()
        {
            DocumentID = -1;
            CategoryID = -1;
            SecurityID = -1;
        }
        public int DocumentID { get; set; }
        public int CategoryID { get; set; }
        public int SecurityID { get; set; }
    }
}
