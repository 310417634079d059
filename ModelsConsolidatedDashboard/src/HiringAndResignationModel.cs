namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Employees hired and resigned between two dates in a central department of one branch.
    /// </summary>
    public class HiringAndResignationModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int HiringCount { get; set; }
        public int ResignationCount { get; set; }
    }
}
