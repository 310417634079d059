/*
 * A committee level: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeLevelModel
    {
        public int? CommitteeLevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
