/*
 * A pivoted row of one central department with hiring and resignation counts in five fixed branch
 * slots. The suffix ties BranchNameN to HiringCountN and ResignationCountN, and unused slots keep
 * null names and zero counts.
 */
namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A central department with the employees hired and resigned between two dates in up to five branches.
    /// </summary>
    public class HiringAndResignationReportModel
    {
        public string DateValue { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public string BranchName1 { get; set; }
        /// <summary>
        /// Counts are int, so an unfilled slot reads 0 just like a branch with no hirings; a null
        /// BranchName1 is what tells them apart.
        /// </summary>
        public int HiringCount1 { get; set; }
        public int ResignationCount1 { get; set; }
        public string BranchName2 { get; set; }
        public int HiringCount2 { get; set; }
        public int ResignationCount2 { get; set; }
        public string BranchName3 { get; set; }
        public int HiringCount3 { get; set; }
        public int ResignationCount3 { get; set; }
        public string BranchName4 { get; set; }
        public int HiringCount4 { get; set; }
        public int ResignationCount4 { get; set; }
        public string BranchName5 { get; set; }
        public int HiringCount5 { get; set; }
        public int ResignationCount5 { get; set; }
    }
}
