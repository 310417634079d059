namespace DALTATOWeb.Helper
{
    /// <summary>
    /// What a report run outside a web request needs: the branch and payroll databases to read and
    /// the names printed in the header.
    /// </summary>
    public class CrystalReportThreadModel
    {
        public string BranchNameAr { get; set; }
        public string UserName { get; set; }
        public string BranchServerName { get; set; }
        public string BranchDatabaseName { get; set; }
        public string PayrollServerName { get; set; }
        public string PayrollDataBaseName { get; set; }
    }
}
