/*
 * A general-purpose holder with a name, two string values, two integer IDs and two flags.
 */
namespace FenleNix.Platform.Models
{
    public class UniversalModel
    {
        public UniversalModel() { }
        /// <summary>
        /// Sets only the name and the first value; the other slots keep their defaults of null, 0
        /// and false.
        /// </summary>
        public UniversalModel(string UniversalName, string UniversalV)
        {
            this.UniversalName = UniversalName;
            this.UniversalV = UniversalV;
        }

        public string UniversalName { get; set; }
        public string UniversalV { get; set; }
        public string UniversalV2 { get; set; }
        public int UniversalVID { get; set; }
        public int UniversalVID2 { get; set; }
        public bool UniversalBool1 { get; set; }
        public bool UniversalBool2 { get; set; }
    }
}
