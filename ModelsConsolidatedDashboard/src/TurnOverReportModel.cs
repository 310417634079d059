namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Active employees or voluntary and involuntary resignations of a central department in one branch.
    /// </summary>
    public class TurnOverReportModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int Activecount { get; set; }
        public int VoluResignationCount { get; set; }
        public int InvoluResignationCount { get; set; }
    }
}
