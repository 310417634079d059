/*
 * Maps a division row by string code, with names, a nullable closed flag and nullable location and
 * manager codes.
 */
namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A division of the organisation (dbo.Divisions).
    /// </summary>
    public class Division
    {
        public string DivisionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public int? MandatoryLocation { get; set; }
        public int? ManagerCode { get; set; }
    }
}
