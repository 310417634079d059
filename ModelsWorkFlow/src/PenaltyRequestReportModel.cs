/*
 * Carries the flat data of one penalty request for a printed report, with no logic. Every member
 * is an auto-property, so nothing is checked or derived here. Up to seven signature slots are
 * spread over parallel numbered properties: image, date, Ar, En and plain signer names, and Ar and
 * plain user type names. Slot N of one group lines up with slot N of the others. Dates come both
 * as DateTime values and as separate Hijri strings, and nothing here keeps the two forms in step.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PenaltyRequestReportModel
    {
        /// <summary>
        /// Nullable, so null here is distinct from a zero discount. DiscountByDayNextMonth is
        /// non-nullable and reads 0 when unset.
        /// </summary>
        public decimal? DiscountByDay { get; set; }
        public decimal? DiscountByValue { get; set; }
        /// <summary>
        /// First of seven signature image slots. Sig1 to Sig7 pair by number with SigDate1 to
        /// SigDate7 and with each of the numbered name groups below. Any slot can be left null when
        /// it has nothing to show.
        /// </summary>
        public byte[] Sig1 { get; set; }
        public byte[] Sig2 { get; set; }
        public byte[] Sig3 { get; set; }
        public byte[] Sig4 { get; set; }
        public byte[] Sig5 { get; set; }
        public byte[] Sig6 { get; set; }
        public byte[] Sig7 { get; set; }
        /// <summary>
        /// Ar form of the signer name for the Sig slot with the same number.
        /// </summary>
        public string UserNameArSig1 { get; set; }
        public string UserNameArSig2 { get; set; }
        public string UserNameArSig3 { get; set; }
        public string UserNameArSig4 { get; set; }
        public string UserNameArSig5 { get; set; }
        public string UserNameArSig6 { get; set; }
        public string UserNameArSig7 { get; set; }
        /// <summary>
        /// En form of the signer name for the Sig slot with the same number. It is kept apart from
        /// the Ar form and from UserNameSig1 to UserNameSig7.
        /// </summary>
        public string UserNameEnSig1 { get; set; }
        public string UserNameEnSig2 { get; set; }
        public string UserNameEnSig3 { get; set; }
        public string UserNameEnSig4 { get; set; }
        public string UserNameEnSig5 { get; set; }
        public string UserNameEnSig6 { get; set; }
        public string UserNameEnSig7 { get; set; }
        /// <summary>
        /// Ar form of the signer's user type for the slot with the same number. The plain form
        /// follows in UserTypeNameSig1 to UserTypeNameSig7.
        /// </summary>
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
        /// <summary>
        /// Kept in a plain and an AR form, both spelled as they stand.
        /// </summary>
        public string Citiy { get; set; }
        public string CitiyAR { get; set; }
        /// <summary>
        /// Nullable bool, so it has three states: true, false, or unset.
        /// </summary>
        public bool? Closed { get; set; }
        /// <summary>
        /// Raw image bytes. Null when no image was set.
        /// </summary>
        public byte[] ImageLogo { get; set; }
        public byte[] ImageState { get; set; }
        public int? EmployeeCode { get; set; }
        public int? PenaltyCode { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null. The Hijri
        /// text is held apart in PenaltyDateHijri.
        /// </summary>
        public DateTime PenaltyDate { get; set; }
        public string PenaltyName { get; set; }
        public int TrackCode { get; set; }
        public string DepartmentApprovalName { get; set; }
        /// <summary>
        /// Decimal here, while DiscountByValueNextMonth is an int. Neither is nullable, so both
        /// read 0 when unset.
        /// </summary>
        public decimal DiscountByDayNextMonth { get; set; }
        public string EmployeeDepartment { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public bool MovePenaltyToNextMonth { get; set; }
        /// <summary>
        /// Date of signature slot 1. Null when no date was set for that slot.
        /// </summary>
        public DateTime? SigDate1 { get; set; }
        public DateTime? SigDate2 { get; set; }
        public DateTime? SigDate3 { get; set; }
        public DateTime? SigDate4 { get; set; }
        public DateTime? SigDate5 { get; set; }
        public DateTime? SigDate6 { get; set; }
        public DateTime? SigDate7 { get; set; }
        public DateTime? CreationDate { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Text held beside CreationDate. Nothing here converts one into the other, so the two can
        /// disagree if they are filled separately.
        /// </summary>
        public string CreationDateHijri { get; set; }
        public string CreatorName { get; set; }
        public int DiscountByValueNextMonth { get; set; }
        public string HRApprovalComment { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public string HRApprovalUserName { get; set; }
        /// <summary>
        /// locationAr and locationEn begin in lower case, unlike the other members. Code matching
        /// names by case must use them as written.
        /// </summary>
        public string locationAr { get; set; }
        public int LocationCode { get; set; }
        public string locationEn { get; set; }
        public string PenaltyDateHijri { get; set; }
        public int? PenaltyRepeat { get; set; }
        public string PositionAR { get; set; }
        /// <summary>
        /// A third signer-name group per slot, besides the Ar and En groups above.
        /// </summary>
        public string UserNameSig1 { get; set; }
        public string UserNameSig2 { get; set; }
        public string UserNameSig3 { get; set; }
        public string UserNameSig4 { get; set; }
        public string UserNameSig5 { get; set; }
        public string UserNameSig6 { get; set; }
        public string UserNameSig7 { get; set; }
        public string Position { get; set; }
    }
}
