namespace Models.NotificationService
{
    /// <summary>
    /// Which salary calculation of the month a payslip mailing sends.
    /// </summary>
    public enum CalculateNumberEnum : byte
    {
        First = 1,
        Final = 2
    }
}
