/*
 * A category entry that carries country and city names rather than their codes.
 */
namespace Models.Archive
{
    public class CategoryCustomListModel
    {
        public int CategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string CityName { get; set; }
        public string CountryName { get; set; }
    }

    
}
