/*
 * Holds one submission status entry: an optional code with English and Arabic names.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSubmissionStatusModel
    {
        public int? SubmissionStatusCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
