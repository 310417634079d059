/*
 * Maps an attendance point setup: names, an active flag, six category percentages,
 * missing-fingerprint entry and exit settings, audit data and lists of child rules. The
 * constructor creates five of the child lists so callers can add rules at once. Validate enforces
 * the rule that the six percentages add up to 100.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Models.Appraisal
{
    [Table("AttendancePointSetup", Schema = "Appraisal")]
    [PrimaryKey("AttendancePointSetupCode")]
    public class AttendancePointSetupModel : IAuditModel, IValidatableObject
    {
       
        /// <summary>
        /// Nullable, so a setup model can exist without a key value.
        /// </summary>
        public int? AttendancePointSetupCode { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(AttendancePointSetupRes),
            ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(AttendancePointSetupRes),
            ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(AttendancePointSetupRes),
            ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(AttendancePointSetupRes),
            ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }
        /// <summary>
        /// Each of the six percentages from here down has no range attribute; the only check on
        /// them is their total in Validate.
        /// </summary>
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "IsActiveLabel")]
        public bool IsActive { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "PointVacationPercentageLabel")]
        public double PointVacationPercentage { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "PointPenaltyPercentageLabel")]
        public double PointPenaltyPercentage { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "PointTimePermissionPercentageLabel")]
        public double PointTimePermissionPercentage { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "PointShortPercentageLabel")]
        public double PointShortPercentage { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "PointLatePercentageLabel")]
        public double PointLatePercentage { get; set; }
        [Display(ResourceType = typeof(AttendancePointSetupRes), Name = "PointMissingFingerprintPercentageLabel")]
        public double PointMissingFingerprintPercentage { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Plain strings kept beside the DateTime values; nothing in this class derives one from
        /// the other.
        /// </summary>
        public string CreationDateHijri { get; set; }
        public  int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        
        public List<AttendancePointVacationModel> AttendancePointVacations { get; set; }
        public List<AttendancePointPenaltyModel> AttendancePointPenalties { get; set; }
        public List<AttendancePointTimePermissionModel> AttendancePointTimePermissions { get; set; }
        public List<AttendancePointMissingFingerprintModel> AttendancePointMissingFingerprints { get; set; }
        /// <summary>
        /// All three lists below share one row type. The constructor creates only this one, so
        /// AttendancePointShortList and AttendancePointLateList stay null until they are assigned.
        /// </summary>
        public List<AttendancePointShortAndLateModel> AttendancePointShortAndLate { get; set; }
        public List<AttendancePointShortAndLateModel> AttendancePointShortList { get; set; }
        public List<AttendancePointShortAndLateModel> AttendancePointLateList { get; set; }

        /// <summary>
        /// Entry and exit each carry their own exemption count and point value, kept apart from the
        /// AttendancePointMissingFingerprints list.
        /// </summary>
        public int ExemptionMissingFingerEntry { get; set; }
        public double PointMissingFingerEntry { get; set; }
        public int ExemptionMissingFingerExit { get; set; }
        public double PointMissingFingerExit { get; set; }

       /// <summary>
       /// Starting these lists empty rather than null lets callers add rules straight away without
       /// a null check.
       /// </summary>
       public AttendancePointSetupModel()
        {
            AttendancePointVacations = new List<AttendancePointVacationModel>();
            AttendancePointPenalties = new List<AttendancePointPenaltyModel>();
            AttendancePointTimePermissions = new List<AttendancePointTimePermissionModel>();
            AttendancePointMissingFingerprints = new List<AttendancePointMissingFingerprintModel>();
            AttendancePointShortAndLate = new List<AttendancePointShortAndLateModel>();
        }
        /// <summary>
        /// When run through the DataAnnotations Validator, this check runs only after the property
        /// attributes pass. The sum is cast to int, which drops the fraction instead of rounding.
        /// For example, 30+30+20+10+5+5 gives 100 and passes; a total of 100.6 also passes as 100;
        /// a floating-point sum that lands at 99.999 becomes 99 and fails.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var totalPercentage = (int)(PointVacationPercentage + PointLatePercentage + PointShortPercentage + PointTimePermissionPercentage + PointMissingFingerprintPercentage +PointPenaltyPercentage);
            if (totalPercentage != 100)
            {
                // The message is tied to the PointVacationPercentage member, so a form shows it
                // next to that field instead of at the top.
                yield return new ValidationResult(AttendancePointSetupRes.MsgInvalidTotalPercentageForPoints, new[] { "PointVacationPercentage"});
            }
        }
    }
}
