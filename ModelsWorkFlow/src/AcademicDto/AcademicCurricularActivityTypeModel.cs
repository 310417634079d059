/*
 * A curricular activity type: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCurricularActivityTypeModel
    {
        public int? CurricularActivityTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
