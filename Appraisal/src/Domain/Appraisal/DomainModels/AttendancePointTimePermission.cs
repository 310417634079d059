namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// Points deducted for a time permission kind under an attendance point setup.
    /// </summary>
    public class AttendancePointTimePermission
    {
        public int AttendancePointTimePermissionCode { get; set; }
        public int TimePermissionCode { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public double Points { get; set; }
        public int Exemption { get; set; }

        public virtual AttendancePointSetup AttendancePointSetup { get; set; }
    }
}
