/*
 * Flat data for one printed new-hire request. It holds the employee, position, section,
 * department, division, salary figures, contract and hiring dates, images and seven numbered
 * signature slots. Each slot spreads over parallel properties (Sig bytes, SigDate, Ar and plain
 * user type names, and UserNameSig) that line up by number. Nothing is checked or computed here,
 * so TotalSalary is not derived from MinimumSalary and MaximumSalary. Unlike the penalty report,
 * it has no Ar or En signer name groups.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ReportNewHireRequestModel
    {
        /// <summary>
        /// Nullable bool, so it has three states: true, false, or unset.
        /// </summary>
        public bool? Closed { get; set; }
        public DateTime CreationDate { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public int NewHireRequestCode { get; set; }
        public int TrackCode { get; set; }
        public string Section { get; set; }
        /// <summary>
        /// Actual and Budjet are text rather than numbers, spelled as they stand.
        /// </summary>
        public string Actual { get; set; }
        public string Budjet { get; set; }
        public DateTime? ContractDate { get; set; }
        /// <summary>
        /// A string kept apart from the byte[] EmployeeImageReport. Nothing here converts one into
        /// the other.
        /// </summary>
        public string EmployeeImage { get; set; }
        public DateTime? HiringDate { get; set; }
        public int LocationCode { get; set; }
        /// <summary>
        /// Non-nullable decimals that read 0 when unset.
        /// </summary>
        public decimal MaximumSalary { get; set; }
        public decimal MinimumSalary { get; set; }
        public string PositionName { get; set; }
        public decimal TotalSalary { get; set; }
        /// <summary>
        /// First of seven signature image slots. It pairs by number with SigDate1,
        /// UserTypeNameArSig1, UserTypeNameSig1 and UserNameSig1. A slot can be left null.
        /// </summary>
        public byte[] Sig1 { get; set; }
        public byte[] Sig2 { get; set; }
        public byte[] Sig3 { get; set; }
        public byte[] Sig4 { get; set; }
        public byte[] Sig5 { get; set; }
        public byte[] Sig6 { get; set; }
        public byte[] Sig7 { get; set; }
        /// <summary>
        /// Date of slot 1. Null when no date was set.
        /// </summary>
        public DateTime? SigDate1 { get; set; }
        public DateTime? SigDate2 { get; set; }
        public DateTime? SigDate3 { get; set; }
        public DateTime? SigDate4 { get; set; }
        public DateTime? SigDate5 { get; set; }
        public DateTime? SigDate6 { get; set; }
        public DateTime? SigDate7 { get; set; }
        public string UserTypeNameArSig1 { get; set; }
        public string UserTypeNameArSig2 { get; set; }
        public string UserTypeNameArSig3 { get; set; }
        public string UserTypeNameArSig4 { get; set; }
        public string UserTypeNameArSig5 { get; set; }
        public string UserTypeNameArSig6 { get; set; }
        public string UserTypeNameArSig7 { get; set; }
        public string UserTypeNameSig1 { get; set; }
        public string UserTypeNameSig2 { get; set; }
        public string UserTypeNameSig3 { get; set; }
        public string UserTypeNameSig4 { get; set; }
        public string UserTypeNameSig5 { get; set; }
        public string UserTypeNameSig6 { get; set; }
        public string UserTypeNameSig7 { get; set; }
        public string CompanyName { get; set; }
        public string UserNameSig1 { get; set; }
        public string UserNameSig2 { get; set; }
        public string UserNameSig3 { get; set; }
        public string UserNameSig4 { get; set; }
        public string UserNameSig5 { get; set; }
        public string UserNameSig6 { get; set; }
        public string UserNameSig7 { get; set; }
        public string Department { get; set; }
        public string Division { get; set; }
        /// <summary>
        /// Raw image bytes. Null when none was set.
        /// </summary>
        public byte[] ImageLogo { get; set; }
        public byte[] ImageState { get; set; }
        public byte[] EmployeeImageReport { get; set; }
    }
}
