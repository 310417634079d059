/*
 * Holds only an optional SubmissionStatusCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSubmissionStatusModel
    {
        public int? SubmissionStatusCode { get; set; }
    }
}
