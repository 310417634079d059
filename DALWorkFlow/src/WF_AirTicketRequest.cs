/*
 * Holds one employee's air ticket request as it moves along an approval track. It stores the
 * requested ticket dates, optional going and return airlines, the condition that applies,
 * department approval, status and closing flags, and the signature rows collected for it. Offers
 * gathered for the request hang off it as a collection.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_AirTicketRequest
    {
        /// <summary>
        /// Nullable, so a request can name no return airline; the BackAirline navigation
        /// corresponds to it.
        /// </summary>
        public Nullable<int> BackAirlineCode { get; set; }
        public Nullable<int> GoingAirlineCode { get; set; }
        public WF_AirTicketRequest()
        {
            // Both child collections start empty, so offers and signatures can be added to a fresh
            // request without null checks.
            this.WF_AirTicketOffer = new HashSet<WF_AirTicketOffer>();
            this.WF_AirTicketRequestSignature = new HashSet<WF_AirTicketRequestSignature>();
        }

        public int AirTicketRequestCode { get; set; }
        public virtual AirTicketCondition AirTicketCondition { get; set; }
        public virtual Airline BackAirline { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual Employee Employee { get; set; }
        public int EmployeeCode { get; set; }
        public virtual Airline GoingAirline { get; set; }
        public bool IsVoucher { get; set; }
        public System.DateTime TicketFromDate { get; set; }
        public string TicketFromDateHijri { get; set; }
        public virtual ICollection<WF_AirTicketOffer> WF_AirTicketOffer { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; }
        public bool Closed { get; set; }
        public System.DateTime CreationDate { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public string Comment { get; set; }
        public byte MainType { get; set; }
        public virtual ICollection<WF_AirTicketRequestSignature> WF_AirTicketRequestSignature { get; set; }
        public int AirTicketConditionCode { get; set; }
        /// <summary>
        /// Unlike TicketFromDate, the end date is nullable and may be left unset.
        /// </summary>
        public Nullable<System.DateTime> TicketToDate { get; set; }
        public int TrackCode { get; set; }
    }
}
