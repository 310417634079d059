namespace DALTATO.Common.Enums
{
    /// <summary>
    /// The rows of Appraisal.CalculationMethod, as seeded by its migration.
    /// </summary>
    public enum CalculationMethodType : short
    {
        Attendance = 1,
        Productivity = 2,
        StaffIncentive = 3
    }
}
