namespace Models.WorkFlow
{
    /// <summary>
    /// The transfer part of a master request (a transfer from a department), as the request data of
    /// the employee's track brings it.
    /// </summary>
    public class TransferRequestModel
    {
        public int? MasterRequestCode { get; set; }
        public string CostCenter { get; set; }
    }
}
