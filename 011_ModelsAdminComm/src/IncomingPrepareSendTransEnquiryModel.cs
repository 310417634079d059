namespace Models.AdminComm
{
    public class IncomingPrepareSendTransEnquiryModel
    {
        public string TransactionEnquiryDto { get; set; }
        public string PenaltyDepartmentName { get; set; }
        public string DepartmentList { get; set; }
    }
}
