/*
 * A grid row for a resignation request. It holds the request, track, employee and resignation
 * codes, the disclaimer track, Arabic and English terms file names, audit fields, approval states,
 * dates each paired with a Hijri string, the salary advance, air ticket and visa flags, an
 * attachment path and a comment. Every value field is nullable, so missing columns bind as null.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ResignationRequestGridModel
    {
        public int? ResignationRequestCode { get; set; }
        public int? TrackCode { get; set; }
        public string TrackName { get; set; }
        public int? EmployeeCode { get; set; }
        public byte? ResignationCode { get; set; }
        public int? DisclaimerTrackCode { get; set; }
        public string TermsAndConditionsFileNameAr { get; set; }
        public string TermsAndConditionsFileNameEn { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? CreatedBy { get; set; }
        public bool? HaveAnyApproval { get; set; }
        public byte? MainType { get; set; }
        public bool? CantEdit { get; set; }
        public DateTime? ResignationDate { get; set; }
        public string ResignationDateHijri { get; set; }
        public DateTime? PostingDate { get; set; }
        public string PostingDateHijri { get; set; }
        public bool? SalaryAdvanceRequired { get; set; }
        public bool? AirTicketRequired { get; set; }
        public bool? VisaRequired { get; set; }
        /// <summary>
        /// This is the only string in the row declared string?. Under a nullable context, only this
        /// one is marked as allowed to be null.
        /// </summary>
        public string? AttachementFilePath { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// The three approval fields are ints, not bools, so they can hold more than two values.
        /// </summary>
        public int? DepartmentApproval { get; set; }
        public int? DisclaimerDepartmentApproval { get; set; }
        public int? HRApproval { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
    }
}
