namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The time sheet amount a signer sets for a request while signing it.
    /// </summary>
    public class ApiUpdateTimeSheetRequestDetailReqPropertyModel
    {
        public int MasterRequestCode { get; set; }
        public double TimeSheetAmount { get; set; }
    }
}
