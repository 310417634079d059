/*
 * Holds a single category's serial number, both names, active flag and its country and city codes.
 */
namespace Models.Archive
{
    public class CategoryByIdModel
    {
        public int CategoryCode { get; set; }
        public string SerialNo { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public int CountryCode { get; set; }
        public int CityCode { get; set; }
    }
}
