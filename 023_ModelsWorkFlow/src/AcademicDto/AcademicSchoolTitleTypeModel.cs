/*
 * Holds only an optional SchoolTitleTypeCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSchoolTitleTypeModel
    {
        public int? SchoolTitleTypeCode { get; set; }
    }
}
