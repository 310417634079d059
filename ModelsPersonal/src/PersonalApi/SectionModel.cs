namespace Models.Personal.PersonalApi
{
    /// <summary>
    /// A section as the personnel API returns it on a promotion's old and new section.
    /// </summary>
    public class SectionModel
    {
        public string SectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
