/*
 * A project grid row showing serial number, both names, active flag, and country, city and
 * category by name.
 */
namespace Models.Archive
{
    public class ProjectGridModel
    {
        public int ProjectCode { get; set; }
        public string SerialNo { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string CountryName { get; set; }
        public bool IsActive { get; set; }
        public string CityName { get; set; }
        public string CategoryName { get; set; }
    }
}
