namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check SecurityPrivilegeList (from 41391).
    /// </summary>
    public enum SecurityPrivilegeList
    {
        FinancialPaymentRequestSearch = 41391,
        AddEditFinancialPaymentRequest = 41392,
        CopyFinancialPaymentRequest = 41393,
        DeleteFinancialPaymentRequest = 41394,
        CancelFinancialPaymentRequest = 41395,
    }
}
