/*
 * Holds only an optional curricular activity type code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCurricularActivityTypeModel
    {
        public int? CurricularActivityTypeCode { get; set; }
    }
}
