namespace Models.AdminComm
{
    public class UpdateTransactionCustomDataModel
    {
        public string EmpTransactionDetail { get; set; }
        public string TrackDetailList { get; set; }
    }
}
