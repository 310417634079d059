namespace DAL.WorkFlow
{
    /// <summary>
    /// What a cost center is used for (WF_CostCenter.FinancailPaymentRealated).
    /// </summary>
    public enum FinancailPaymentCostCenter
    {
        EMPLOYEE_PAYMENT = 1,
        HR = 2,
        HR_PAYMENT = 3
    }
}
