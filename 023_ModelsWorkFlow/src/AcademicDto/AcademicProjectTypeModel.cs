/*
 * Holds only an optional ProjectTypeCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProjectTypeModel
    {
        public int? ProjectTypeCode { get; set; }
    }
}
