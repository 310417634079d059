/*
 * One signature row, with integer CompetencyApprovalSignCode and EmployeeCode and a UserImage
 * string.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyApprovalSignatureIndexModel
    {
        public int CompetencyApprovalSignCode { get; set; }
        public int EmployeeCode { get; set; }
        public string UserImage { get; set; }
    }
}
