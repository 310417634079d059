namespace Models.WorkFlow
{
    /// <summary>
    /// A line of an HR financial payment request: the cost center it is charged to.
    /// </summary>
    public class FinancialPaymentHrRequestDetailsModel
    {
        public int FinancialPaymentHrRequestDetailsId { get; set; }
        public int MasterRequestCode { get; set; }
        public int CostCenterCode { get; set; }
        public WFCostCenterModel CostCenterCodeNavigation { get; set; }
    }
}
