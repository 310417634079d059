namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// Points deducted for a missing fingerprint kind under an attendance point setup.
    /// </summary>
    public class AttendancePointMissingFingerprint
    {
        public int AttendancePointMissingFingerprintCode { get; set; }
        public int MissingFingerprintCode { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public double Points { get; set; }
        public int Exemption { get; set; }

        public virtual AttendancePointSetup AttendancePointSetup { get; set; }
    }
}
