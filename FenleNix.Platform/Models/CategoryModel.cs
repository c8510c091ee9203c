/*
 * Carries a category's ID, its locker's ID and its name.
 */
namespace FenleNix.Platform.Models
{
    public class CategoryModel
    {
        public int CategoryID { get; set; }
        public int LockerID { get; set; }
        public string Name { get; set; }
    }
}
