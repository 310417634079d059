namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// An employee of the branch the staff replacement list offers, with the end of their contract.
    /// </summary>
    public class BranchEmployeesModel
    {
        public int EmployeeCode { get; set; }
        public string ContractEndDate { get; set; }
    }
}
