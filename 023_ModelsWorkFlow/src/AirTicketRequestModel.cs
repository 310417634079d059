using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirTicketRequestModel
    {
        public int TrackCode { get; set; }
        public int AirTicketRequestCode { get; set; }
        public int AirTicketRequestSignatureCode { get; set; }
        public int SignatureApprove { get; set; }
        public int AirTicketOfferCode { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime TicketFromDate { get; set; }
        public string AirTicketConditionName { get; set; }
        public DateTime? CreationDate { get; set; }
        public string GoingAirlineName { get; set; }
        public byte MainType { get; set; }
        public int AirTicketConditionCode { get; set; }
        public DateTime? TicketToDate { get; set; }
    }
}
