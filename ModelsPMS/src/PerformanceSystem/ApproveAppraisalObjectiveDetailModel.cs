/*
 * Holds an objective detail code, with Approved stored as a byte rather than a bool.
 */
namespace Models.PMS.PerformanceSystem
{
    public class ApproveAppraisalObjectiveDetailModel
    {
        public byte Approved { get; set; }
        public int AppraisalGoalObjectiveDetailCode { get; set; }
    }
}
