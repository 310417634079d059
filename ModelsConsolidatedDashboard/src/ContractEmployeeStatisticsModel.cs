namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A central contract type with its active employees in up to five branches and their sum.
    /// </summary>
    public class ContractEmployeeStatisticsModel
    {
        public string DateValue { get; set; }
        public int ContractCode { get; set; }
        public string ContractName { get; set; }
        public string BranchName1 { get; set; }
        public int EmpCountB1 { get; set; }
        public string BranchName2 { get; set; }
        public int EmpCountB2 { get; set; }
        public string BranchName3 { get; set; }
        public int EmpCountB3 { get; set; }
        public string BranchName4 { get; set; }
        public int EmpCountB4 { get; set; }
        public string BranchName5 { get; set; }
        public int EmpCountB5 { get; set; }
        public int EmpCountContracts { get; set; }
    }
}
