/*
 * An agency nature entry: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicAgencyNatureModel
    {
        public int? AgencyNatureCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
