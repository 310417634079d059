namespace Models.Common
{
    /// <summary>
    /// A city of a country; CountryName is the country's name in the reader's language.
    /// </summary>
    public class CityModel
    {
        public int? CityCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public string CountryName { get; set; }
    }
}
