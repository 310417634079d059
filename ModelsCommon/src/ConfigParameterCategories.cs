namespace Models.Common
{
    public enum ConfigParameterCategories
    {
        AdminComm = 1,
        NotificationService = 2,
        // The mail settings (MailHost, MailUserName, ...) stand with the general ones, where the workflow's mail reads them.
        SmtpConfiguration = 1,
        SyncServiceConfig = 4,
        // Settings of the workflow request types (RequestTypeId set on each row).
        RequestType = 19,
        // Settings of the academic request types; the repository reads them as category 20.
        AcaRequestType = 20
    }
}
