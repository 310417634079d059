/*
 * A category list entry that keeps its city and country as codes, not names.
 */
namespace Models.Archive
{
    public class CategoryListModel
    {
        public int CategoryCode { get; set; }
        public string SerialNo { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int CityCode { get; set; }
        public int CountryCode { get; set; }
    }
}
