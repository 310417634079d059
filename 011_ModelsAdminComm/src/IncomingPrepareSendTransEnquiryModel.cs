namespace Models.AdminComm
{
    public class IncomingPrepareSendTransEnquiryModel
    {
        public string PenaltyDepartmentName { get; set; }
    }
}
