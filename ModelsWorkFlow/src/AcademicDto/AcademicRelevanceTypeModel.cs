/*
 * Holds only a nullable RelevanceTypeCode.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicRelevanceTypeModel
    {
        public int? RelevanceTypeCode { get; set; }
    }
}
