namespace Models.Common
{
    /// <summary>
    /// The mobile notification template a request screen sends (NotificationTemplateCode).
    /// </summary>
    public enum MobileNotificationType
    {
        WFNewHireRequest = 23 // value not given by the first commit
    }
}
