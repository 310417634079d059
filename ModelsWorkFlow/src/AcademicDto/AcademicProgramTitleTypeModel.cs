/*
 * A program title type: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProgramTitleTypeModel
    {
        public int? ProgramTitleTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
