/*
 * Links a section code and name, both text, to an integer CompetencyElementCode.
 */
namespace Models.PMS
{
    public class CompetencyElementSectionModel
    {
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public int CompetencyElementCode { get; set; }
    }
}
