/*
 * Mirrors every scalar member of AirTicketRequestModel by name, but makes each value type nullable
 * and drops the track navigation and the signature list. A grid row can therefore leave any column
 * empty instead of showing a default such as 0 or false. Filling one from the other takes an
 * explicit mapping, since a null here cannot go straight into the non-nullable members there.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class AirTicketRequestGridModel
    {
        public int? TrackCode { get; set; }
        public int? AirTicketRequestCode { get; set; }
        public int? AirTicketRequestSignatureCode { get; set; }
        public int? SignatureApprove { get; set; }
        public int? AirTicketOfferCode { get; set; }
        public int? DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? TicketFromDate { get; set; }
        public string AirTicketConditionName { get; set; }
        public DateTime? CreationDate { get; set; }
        public string GoingAirlineName { get; set; }
        /// <summary>
        /// A null MainType is kept distinct from 0, which in AirTicketRequestModel is also the
        /// value of an unset MainType.
        /// </summary>
        public byte? MainType { get; set; }
        public int? AirTicketConditionCode { get; set; }
        public DateTime? TicketToDate { get; set; }
        public string TicketFromDateHijri { get; set; }
        public string TicketToDateHijri { get; set; }
        public int? GoingAirlineCode { get; set; }
        public string BackAirlineName { get; set; }
        public int? AdultsCount { get; set; }
        public int? ChildrensCount { get; set; }
        public int? InfantsCount { get; set; }
        public string TrackName { get; set; }
        public double? UnitVacationNumber { get; set; }
        public bool? IsVoucher { get; set; }
        public decimal? AmountAgreement { get; set; }
        public int? CancelRequestNumber { get; set; }
        public int? CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
    }
}
