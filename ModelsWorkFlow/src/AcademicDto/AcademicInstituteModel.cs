/*
 * An institute: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicInstituteModel
    {
        public int? InstituteCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
