namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// Points deducted for a penalty under an attendance point setup.
    /// </summary>
    public class AttendancePointPenalty
    {
        public int AttendancePointPenaltyCode { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public int PenaltyCode { get; set; }
        public double Points { get; set; }
        public int Exemption { get; set; }

        public virtual AttendancePointSetup AttendancePointSetup { get; set; }
    }
}
