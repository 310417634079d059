/*
 * Holds only an optional on-campus location code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicOnCampusLocationModel
    {
        public int? OnCampusLocationCode { get; set; }
    }
}
