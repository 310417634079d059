namespace Models.Personal
{
    /// <summary>
    /// The values a salary notification mail template can show.
    /// </summary>
    public class SendSalaryNotificationFields
    {
    }
}
