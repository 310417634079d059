namespace Models.WorkFlow
{
    /// <summary>
    /// The values a purchases request mail template can show.
    /// </summary>
    public class PurchasesRequestFields
    {
    }
}
