namespace DALTATO.Firebase.Models
{
    /// <summary>
    /// How a receiver gets a notification mail.
    /// </summary>
    public enum EmailRecieverType
    {
        To = 1,
        Cc = 2,
        Bcc = 3
    }
}
