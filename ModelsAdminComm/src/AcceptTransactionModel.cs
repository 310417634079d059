/*
 * Input for accepting a transaction: its optional code, routing type, track, user type, a comment,
 * an optional employee and the URL a notification carries.
 */
namespace Models.AdminComm
{
    public class AcceptTransactionModel
    {
        public int? EmpTransactionCode { get; set; }
        public int RoutingType { get; set; }
        public int TrackCode { get; set; }
        public int UserTypeCode { get; set; }
        public string Comment { get; set; }
        public int? EmployeeCode { get; set; }
        public string NotificationUrl { get; set; }
    }
}
