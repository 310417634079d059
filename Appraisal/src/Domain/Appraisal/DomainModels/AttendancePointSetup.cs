/*
 * Holds one attendance point setup: a percentage weight for each kind of attendance event
 * (vacation, penalty, time permission, short time, lateness, missing fingerprint), points and
 * exemption counts for missing entry and exit fingerprints, an active flag and audit stamps. Its
 * child rows give points per vacation type, penalty, time permission, fingerprint kind and minute
 * band, each pointing back through AttendancePointSetupCode. Evaluation type categories refer to a
 * setup as well.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// How attendance turns into appraisal points: the weight of each kind of absence and its rows.
    /// </summary>
    public class AttendancePointSetup
    {
        public int AttendancePointSetupCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// A plain flag; nothing in this class stops more than one setup from being active at the
        /// same time.
        /// </summary>
        public bool IsActive { get; set; }
        public string CreationDateHijri { get; set; }
        public string ModificationDateHijri { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        /// <summary>
        /// The six percentages are independent doubles, and the class does not make them add up to
        /// any fixed total.
        /// </summary>
        public double PointVacationPercentage { get; set; }
        public double PointPenaltyPercentage { get; set; }
        public double PointTimePermissionPercentage { get; set; }
        public double PointShortPercentage { get; set; }
        public double PointLatePercentage { get; set; }
        public double PointMissingFingerprintPercentage { get; set; }
        /// <summary>
        /// Each exemption count is an int and each point value a double, the same pairing as the
        /// Exemption and Points fields on the child row types.
        /// </summary>
        public int ExemptionMissingFingerEntry { get; set; }
        public double PointMissingFingerEntry { get; set; }
        public int ExemptionMissingFingerExit { get; set; }
        public double PointMissingFingerExit { get; set; }

        public virtual ICollection<EvaluationTypeCategory> EvaluationTypeCategories { get; set; }
        public virtual ICollection<AttendancePointTimePermission> AttendancePointTimePermissions { get; set; }
        public virtual ICollection<AttendancePointVacation> AttendancePointVacations { get; set; }
        public virtual ICollection<AttendancePointMissingFingerprint> AttendancePointMissingFingerprints { get; set; }
        public virtual ICollection<AttendancePointPenalty> AttendancePointPenalties { get; set; }
        /// <summary>
        /// Each item is a MinuteFrom to MinuteTo band with a TypeCode and Points; the class neither
        /// keeps MinuteFrom at or below MinuteTo nor prevents bands from overlapping.
        /// </summary>
        public virtual ICollection<AttendancePointShortAndLate> AttendancePointShortAndLate { get; set; }
    }
}
