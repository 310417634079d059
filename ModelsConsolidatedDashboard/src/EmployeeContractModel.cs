namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Active employees of a central contract type in one branch.
    /// </summary>
    public class EmployeeContractModel
    {
        public int ContractCode { get; set; }
        public string ContractName { get; set; }
        public int EmpCount { get; set; }
    }
}
