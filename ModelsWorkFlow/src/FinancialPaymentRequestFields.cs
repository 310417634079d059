namespace Models.WorkFlow
{
    /// <summary>
    /// The values a financial payment request mail template can show.
    /// </summary>
    public class FinancialPaymentRequestFields
    {
    }
}
