/*
 * A curricular activity category: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCurricularActivityCategoryModel
    {
        public int? CurricularActivityCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
