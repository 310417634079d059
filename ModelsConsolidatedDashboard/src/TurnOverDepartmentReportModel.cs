/*
 * A pivoted row of one central department. For each of five branch slots it holds the department's
 * voluntary and involuntary resignation percentages and the branch-wide totals. Every figure is a
 * bare double, so the class does not say whether a percent is stored as 0 to 100 or as 0 to 1, and
 * readers must follow whatever fills it.
 */
namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A central department with the voluntary and involuntary resignation percentages of up to five branches; the branch-wide totals are on the first row.
    /// </summary>
    public class TurnOverDepartmentReportModel
    {
        public string DateValue { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        /// <summary>
        /// Unused slots keep a null BranchNameN and zero percentages, since the row has exactly
        /// five slots.
        /// </summary>
        public string BranchName1 { get; set; }
        public double VoluResigPercent1 { get; set; }
        public double InvoluResigPercent1 { get; set; }
        /// <summary>
        /// Total fields are plain doubles, so on rows that do not set them they read 0.0. That
        /// looks like a branch with no resignations, so they are read from the first row only.
        /// </summary>
        public double TotalVoluResigPercent1 { get; set; }
        public double TotalInvoluResigPercent1 { get; set; }
        public string BranchName2 { get; set; }
        public double VoluResigPercent2 { get; set; }
        public double InvoluResigPercent2 { get; set; }
        public double TotalVoluResigPercent2 { get; set; }
        public double TotalInvoluResigPercent2 { get; set; }
        public string BranchName3 { get; set; }
        public double VoluResigPercent3 { get; set; }
        public double InvoluResigPercent3 { get; set; }
        public double TotalVoluResigPercent3 { get; set; }
        public double TotalInvoluResigPercent3 { get; set; }
        public string BranchName4 { get; set; }
        public double VoluResigPercent4 { get; set; }
        public double InvoluResigPercent4 { get; set; }
        public double TotalVoluResigPercent4 { get; set; }
        public double TotalInvoluResigPercent4 { get; set; }
        public string BranchName5 { get; set; }
        public double VoluResigPercent5 { get; set; }
        public double InvoluResigPercent5 { get; set; }
        public double TotalVoluResigPercent5 { get; set; }
        public double TotalInvoluResigPercent5 { get; set; }
    }
}
