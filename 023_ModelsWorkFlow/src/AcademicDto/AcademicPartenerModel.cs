/*
 * Holds only an optional PartnerCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPartenerModel
    {
        public int? PartnerCode { get; set; }
    }
}
