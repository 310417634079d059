namespace Models.WorkFlow
{
    /// <summary>
    /// The values a renew contract request mail template can show.
    /// </summary>
    public class RenewContractRequestFields
    {
    }
}
