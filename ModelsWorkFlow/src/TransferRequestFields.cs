namespace Models.WorkFlow
{
    /// <summary>
    /// The values a transfer request mail template can show.
    /// </summary>
    public class TransferRequestFields
    {
    }
}
