/*
 * A work site with a nullable country code, a byte? location code, a Name and an Arabic_Name.
 */
namespace Models.Recruitment
{
    public class WorkSiteModel
    {
        public int? WorkSiteCode { get; set; }

        public int? CountryCode { get; set; }

        public byte? LocationCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
