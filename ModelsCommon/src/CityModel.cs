namespace Models.Common
{
    /// <summary>
    /// A city of a country; CountryName is the country's name in the reader's language.
    /// </summary>
    public class CityModel : global::Models.Base.IAuditModel
    {
        public int? CityCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public string CountryName { get; set; }
    }
}
