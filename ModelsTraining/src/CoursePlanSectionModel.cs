/*
 * Links a section, by text code and name, to a course plan, with IsSelected and IsForAllPositions
 * flags.
 */
namespace Models.Training
{
    public class CoursePlanSectionModel
    {
        public string SectionCode { get; set; }
        public bool IsSelected { get; set; }
        public bool IsForAllPositions { get; set; }
        public int CoursePlanCode { get; set; }
        public string SectionName { get; set; }
    }
}
