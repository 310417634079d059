/*
 * Flattens one signature and the request it belongs to into a single row, whatever the request's
 * kind: general fields such as track, dates, employee and comment sit beside kind-specific scalars
 * and nested request models such as NewEmployeesRequest and BonusesRequest. Nothing here ties
 * RequestTypeCode to which of these are filled, so any nested model may be null.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ChangeRequestsSignaturesModel
    {
        public NewEmployeesRequestModel NewEmployeesRequest { get; set; }
        public int RequestTypeCode { get; set; }
        public int OldUserCode { get; set; }
        public DateTime? RequestDate { get; set; }
        /// <summary>
        /// A long, while the other codes in this class are int or int?.
        /// </summary>
        public long RequestSignatureCode { get; set; }
        public int? Turn { get; set; }
        public string Comment { get; set; }
        public DateTime CreationDate { get; set; }
        public string DepartmentCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public int? GeneralTypeCode { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        public string PenaltyName { get; set; }
        /// <summary>
        /// Non-nullable, unlike TicketToDate, so an unset value reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime TicketFromDate { get; set; }
        public string TrackName { get; set; }
        public string UserName { get; set; }
        public string AirTicketConditionName { get; set; }
        public string BackAirlineName { get; set; }
        public DateTime? EventDateFrom { get; set; }
        public string GoingAirlineName { get; set; }
        public string LoanType { get; set; }
        public DateTime? EffectDate { get; set; }
        public string PendingUserName { get; set; }
        /// <summary>
        /// Minutes as a nullable double, so fractional values are possible.
        /// </summary>
        public double? ActualMinutes { get; set; }
        public int AttendeesCount { get; set; }
        public BonusRequestModel BonusesRequest { get; set; }
        public CompensationRequestForADayOfRestModel CompensationRequest { get; set; }
        public string Direction { get; set; }
        public DateTime? EventDateTo { get; set; }
        public FinancialPaymentHrRequestForChangeSignaturesModel FinancialPaymentHrRequest { get; set; }
        public FinancialPaymentRequestModel FinancialPaymentRequest { get; set; }
        public GeneralsRequestModel GeneralsRequest { get; set; }
        /// <summary>
        /// Non-nullable decimal: an unset amount reads as 0, which cannot be told from a real zero.
        /// </summary>
        public decimal LoanAmount { get; set; }
        public string MaintenanceType { get; set; }
        public MonthlyEffectsRequestModel MonthlyEffectsRequest { get; set; }
        public NewJobRequestModel NewJobRequest { get; set; }
        public int? NumberOfInstallments { get; set; }
        public string PermissionStatus { get; set; }
        public string PermissionType { get; set; }
        public DateTime? PostingDate { get; set; }
        public string PromotionReasonName { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public DateTime? RequestTime { get; set; }
        public ResidenceRequestModel ResidenceRequest { get; set; }
        public string ResignationName { get; set; }
        public DateTime? TicketToDate { get; set; }
        /// <summary>
        /// Times of day are strings here while RequestTime is a nullable DateTime; nothing converts
        /// between them.
        /// </summary>
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public VehiclesRequestModel VehiclesRequest { get; set; }
        public string EventLocation { get; set; }
    }
}
