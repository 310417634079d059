/*
 * Holds only an optional ThesisTypeCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicThesisTypeModel
    {
        public int? ThesisTypeCode { get; set; }
    }
}
