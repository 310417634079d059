namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// Points deducted for a band of late or short minutes under an attendance point setup.
    /// </summary>
    public class AttendancePointShortAndLate
    {
        public int AttendancePointShortAndLateCode { get; set; }
        public int MinuteFrom { get; set; }
        public int MinuteTo { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public int TypeCode { get; set; }
        public double Points { get; set; }

        public virtual AttendancePointSetup AttendancePointSetup { get; set; }
    }
}
