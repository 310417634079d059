namespace Models.WorkFlow
{
    /// <summary>
    /// One item line of a consolidated purchases request.
    /// </summary>
    public class ConslidatedPurchasesRequestDetailModel
    {
        public int ConslidatedPurchasesRequestCode { get; set; }
        public int ItemCardCode { get; set; }
        public int ItemUnitCode { get; set; }
        public decimal Quantity { get; set; }
    }
}
