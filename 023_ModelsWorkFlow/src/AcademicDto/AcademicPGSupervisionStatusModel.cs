/*
 * Holds only an optional PGSupervisionStatusCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPGSupervisionStatusModel
    {
        public int? PGSupervisionStatusCode { get; set; }
    }
}
