namespace Models.Personal.PersonalApi
{
    /// <summary>
    /// The currency of a salary detail line.
    /// </summary>
    public class CurrencyModel
    {
        public byte? CurrencyCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
