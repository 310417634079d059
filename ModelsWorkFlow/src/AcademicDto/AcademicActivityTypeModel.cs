/*
 * Holds only a Name and an Arabic_Name, with no code member.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicActivityTypeModel
    {
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
