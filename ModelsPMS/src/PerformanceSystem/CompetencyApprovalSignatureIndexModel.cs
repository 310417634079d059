/*
 * Pairs an integer employee code, which defaults to zero, with a user image string.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyApprovalSignatureIndexModel
    {
        public int EmployeeCode { get; set; }
        public string UserImage { get; set; }
    }
}
