namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A branch a user may or may not see on the consolidated dashboard (table SecurityUserBranch).
    /// </summary>
    public class SecurityUserBranchModel
    {
        public int SecurityUserCode { get; set; }
        public int BranchCode { get; set; }
        public string BranchName { get; set; }
        public bool IsSelected { get; set; }
    }
}
