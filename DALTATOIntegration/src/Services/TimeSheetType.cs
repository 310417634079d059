namespace DALTATO.Integration.Services
{
    /// <summary>
    /// How a time-sheet request is calculated (TimeSheetCalculatedByCode).
    /// </summary>
    public enum TimeSheetType : short
    {
        Minute = 1,
        Hour = 2,
        Day = 3,
        HourlyRate = 4
    }
}
