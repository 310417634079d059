namespace Models.Base
{
    /// <summary>
    /// A city of the basic data; Serial is the next free number offered for a new city.
    /// </summary>
    public class CitiesModel
    {
        public int? CityCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public int Serial { get; set; }
    }
}
