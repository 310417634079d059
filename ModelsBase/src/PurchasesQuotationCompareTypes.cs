namespace Models.Base
{
    /// <summary>
    /// How the purchase quotation comparison groups its rows.
    /// </summary>
    public enum PurchasesQuotationCompareTypes
    {
        GroupByItem = 1,
        GroupBySupplier = 2
    }
}
