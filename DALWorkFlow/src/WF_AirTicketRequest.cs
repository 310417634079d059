namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_AirTicketRequest
    {
        public int AirTicketRequestCode { get; set; }
        public virtual AirTicketCondition AirTicketCondition { get; set; } //#guess?object
        public virtual Airline BackAirline { get; set; } //#guess?object
        public int? CancelRequestNumber { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual Employee Employee { get; set; } //#guess?object
        public int EmployeeCode { get; set; }
        public virtual Airline GoingAirline { get; set; } //#guess?object
        public bool IsVoucher { get; set; }
        public DateTime TicketFromDate { get; set; }
        public string TicketFromDateHijri { get; set; }
        public virtual ICollection<WF_AirTicketOffer> WF_AirTicketOffer { get; set; } //#guess?collection
        public virtual WF_RequestStatus WF_RequestStatus { get; set; } //#guess?object
        public bool Closed { get; set; }
        public DateTime CreationDate { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public string Comment { get; set; }
        public byte MainType { get; set; }
        public virtual ICollection<WF_AirTicketRequestSignature> WF_AirTicketRequestSignature { get; set; } //#guess?collection
        public int AirTicketConditionCode { get; set; } //#guess
        public DateTime? TicketToDate { get; set; } //#guess
    }
}
