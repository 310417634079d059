/*
 * Holds only an optional RecurrenceTypeCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicRecurrenceTypeModel
    {
        public int? RecurrenceTypeCode { get; set; }
    }
}
