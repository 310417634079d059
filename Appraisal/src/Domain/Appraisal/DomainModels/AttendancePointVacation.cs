namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// Points deducted for a vacation type under an attendance point setup.
    /// </summary>
    public class AttendancePointVacation
    {
        public int AttendancePointVacationCode { get; set; }
        public int AttendancePointSetupCode { get; set; }
        public int VacationTypeId { get; set; }
        public double Points { get; set; }
        public int Exemption { get; set; }

        public virtual AttendancePointSetup AttendancePointSetup { get; set; }
    }
}
