namespace Models.Personal.PersonalApi
{
    /// <summary>
    /// The salary band a salary detail line belongs to.
    /// </summary>
    public class BasisModel
    {
        public int? BandCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
