/*
 * Holds only an optional author order code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicAuthorOrderModel
    {
        public int? AuthorOrderCode { get; set; }
    }
}
