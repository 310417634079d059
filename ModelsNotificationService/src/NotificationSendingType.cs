namespace Models.NotificationService
{
    /// <summary>
    /// Whom a payslip or vacation-balance mailing goes to (its Status).
    /// </summary>
    public enum NotificationSendingType : byte
    {
        AllSections = 1,
        Sections = 2,
        Groups = 3
    }
}
