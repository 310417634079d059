namespace Models.WorkFlow
{
    /// <summary>
    /// The values a consolidated purchases request mail template can show.
    /// </summary>
    public class ConslidatedPurchasesRequestFields
    {
    }
}
