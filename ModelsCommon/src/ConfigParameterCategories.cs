namespace Models.Common
{
    public enum ConfigParameterCategories
    {
        AdminComm = 1,
        NotificationService = 2,
        SmtpConfiguration = 3
    }
}
