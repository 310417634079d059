/*
 * Carries one air ticket request in flat form: travel dates in Gregorian and Hijri form, passenger
 * counts, airline and condition codes with their names, the current signature's fields, audit
 * stamps, the track, and the signature list. Three methods prepare it for storage. CreateFactory
 * builds a fresh request, SetFactoryBeforeEdit stamps a loaded one before an edit, and
 * CreateFactoryForCancelRequest turns an instance into a cancel request that points back at
 * another. Each takes the client's date and Hijri string rather than reading the clock, so stored
 * stamps follow what the caller passes.
 */
using System;
using System.Collections.Generic;
using Models.Base;
using Models.WorkFlow.ApiDto;

namespace Models.WorkFlow
{
    public class AirTicketRequestModel
    {
        public int TrackCode { get; set; }
        public int? AirTicketRequestCode { get; set; }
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
        public string TicketFromDateHijri { get; set; }
        public string TicketToDateHijri { get; set; }
        public int? GoingAirlineCode { get; set; }
        public string BackAirlineName { get; set; }
        public int AdultsCount { get; set; }
        public int ChildrensCount { get; set; }
        public int InfantsCount { get; set; }
        public string TrackName { get; set; }
        public double? UnitVacationNumber { get; set; }
        public bool IsVoucher { get; set; }
        public decimal? AmountAgreement { get; set; }
        public int? CancelRequestNumber { get; set; }
        public int? CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public ApiTrackModel TrackCodeNavigation { get; set; }
        public List<AirTicketRequestSignatureModel> AirTicketRequestSignatures { get; set; }

        /// <summary>
        /// A new request of the user (and employee) created at the given client date.
        /// </summary>
        public static AirTicketRequestModel CreateFactory(int userCode, int? employeeCode, DateTime clientDateTime, string clientHijriDate)
        {
            // Only the four creation members are set, so AirTicketRequestCode stays null, MainType
            // stays 0 and the signature list stays null. A null employeeCode is stored as 0; for
            // example, CreateFactory(7, null, d, h) gives CreatedBy 7 and EmployeeCode 0.
            return new AirTicketRequestModel
            {
                CreatedBy = userCode,
                EmployeeCode = employeeCode ?? 0,
                CreationDate = clientDateTime,
                CreationDateHijri = clientHijriDate
            };
        }

        /// <summary>
        /// Stamps the stored request with who edits it and when; the track name is taken in the user's language.
        /// </summary>
        public void SetFactoryBeforeEdit(int userCode, DateTime clientDateTime, string clientHijriDate, Languages language)
        {
            // The creation stamps are left as they are; only the modification trio changes.
            ModifiedBy = userCode;
            ModificationDate = clientDateTime;
            ModificationDateHijri = clientHijriDate;
            // Without a loaded TrackCodeNavigation, TrackName keeps whatever value it already had.
            if (TrackCodeNavigation != null)
            {
                // Every language other than Languages.Arabic gets TrackNameEn.
                TrackName = language == Languages.Arabic ? TrackCodeNavigation.TrackName : TrackCodeNavigation.TrackNameEn;
            }
        }

        /// <summary>
        /// A cancel request of the given request, created by the user at the given client date.
        /// </summary>
        public void CreateFactoryForCancelRequest(int requestId, int userCode, DateTime clientDateTime, string clientHijriDate)
        {
            // After this call, the other request is referred to only through CancelRequestNumber.
            CancelRequestNumber = requestId;
            // Clears the request's own code. All other members, such as dates, counts, employee
            // and modification stamps, are left untouched and go along with the cancel request.
            AirTicketRequestCode = null;
            // MainType is a byte, so the AirTicketMainType value is cast down and must fit in a
            // byte.
            MainType = (byte)AirTicketMainType.Cancel;
            CreatedBy = userCode;
            CreationDate = clientDateTime;
            CreationDateHijri = clientHijriDate;
        }
    }
}
