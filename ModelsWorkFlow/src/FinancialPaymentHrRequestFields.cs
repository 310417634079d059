namespace Models.WorkFlow
{
    /// <summary>
    /// The values a financial payment HR request mail template can show.
    /// </summary>
    public class FinancialPaymentHrRequestFields
    {
    }
}
