/*
 * Carries a compensation request for a day of rest: employee, cost center, track, allowance type
 * with money and balance factors, reason, audit stamps in Gregorian and Hijri form, and
 * signatures. CreateFactory builds a new request from the user and client time;
 * SetFactoryBeforeEdit stamps the modification fields and refreshes TrackName from
 * TrackCodeNavigation. The two methods write separate audit fields, creation and modification, so
 * an edit leaves the creation stamps as they were.
 */
using System;
using Models.Base;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CompensationRequestForADayOfRestApiModel
    {
        public long? CompensationRequestForADayOfRestId { get; set; }
        public int EmployeeCode { get; set; }
        public string CostCenter { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        public string RequestDateHijri { get; set; }
        public DateTime? RequestDate { get; set; }
        public List<Models.Personal.CompensationAllowanceTypeCustomModel> CompensationAllowanceTypeList { get; set; }
        public int CompensationAllowanceTypeCode { get; set; }
        /// <summary>
        /// Nullable, like BalanceFactor; each factor has its own type code.
        /// </summary>
        public double? Factor { get; set; }
        public int FactorTypeCode { get; set; }
        public int AllowanceType { get; set; }
        public double? BalanceFactor { get; set; }
        public int BalanceFactorTypeCode { get; set; }
        public string RequestReason { get; set; }
        public byte DependOn { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public List<CompensationRequestForADayOfRestSignatureApiModel> CompensationRequestForADayOfRestSignatures { get; set; }
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
        public ApiDto.ApiTrackModel TrackCodeNavigation { get; set; }
        public ApiDto.ApiRequestTypeModel RequestType { get; set; }

        /// <summary>
        /// A new request of the user for the employee (none: 0) on the given client date.
        /// </summary>
        public static CompensationRequestForADayOfRestApiModel CreateFactory(int userCode, int? employeeCode, DateTime clientDateTime, string clientHijriDate)
        {
            // RequestDate keeps only the date part while CreationDate keeps the time: a client
            // time of 14:30 gives a CreationDate at 14:30 and a RequestDate at midnight of the
            // same day. The one Hijri string fills both Hijri fields.
            return new CompensationRequestForADayOfRestApiModel
            {
                CreatedBy = userCode,
                EmployeeCode = employeeCode ?? 0,
                CreationDate = clientDateTime,
                CreationDateHijri = clientHijriDate,
                RequestDate = clientDateTime.Date,
                RequestDateHijri = clientHijriDate
            };
        }

        /// <summary>
        /// Stamps the stored request with who edits it and when; the track name is taken in the user's language.
        /// </summary>
        public void SetFactoryBeforeEdit(int userCode, DateTime clientDateTime, string clientHijriDate, Languages language)
        {
            ModifiedBy = userCode;
            ModificationDate = clientDateTime;
            ModificationDateHijri = clientHijriDate;
            // Without a loaded TrackCodeNavigation, TrackName keeps its current value.
            if (TrackCodeNavigation != null)
            {
                // Any language other than Arabic gets TrackNameEn.
                TrackName = language == Languages.Arabic ? TrackCodeNavigation.TrackName : TrackCodeNavigation.TrackNameEn;
            }
        }
    }
}
