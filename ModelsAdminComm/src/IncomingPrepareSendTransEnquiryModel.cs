/*
 * Data for sending an enquiry on an incoming transaction: a penalty department name, the enquiry
 * itself and the department list.
 */
namespace Models.AdminComm
{
    public class IncomingPrepareSendTransEnquiryModel
    {
        public string PenaltyDepartmentName { get; set; }
        public TransactionEnquiryModel TransactionEnquiryDto { get; set; }
        public System.Collections.Generic.List<Models.Common.DepartmentModel> DepartmentList { get; set; }
    }
}
