/*
 * Holds only an optional ProgramTitleTypeCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProgramTitleTypeModel
    {
        public int? ProgramTitleTypeCode { get; set; }
    }
}
