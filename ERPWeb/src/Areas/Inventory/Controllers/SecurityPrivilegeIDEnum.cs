namespace ERPWeb.Areas.Inventory.Controllers
{
    /// <summary>
    /// Privilege ids of the financial branch, report, notification and quick transaction screens, in the inventory's 27000 range.
    /// </summary>
    public enum SecurityPrivilegeIDEnum
    {
        FinancialBranchesPage = 27041,
        AddFinancialBranche = 27042,
        EdiFinancialBranche = 27043,
        SaveFinancialBranche = 27044,
        DeleteFinancialBranche = 27045,
        ReportSearch = 27046,
        ReportsUnPost = 27047,
        ItemCardReport = 27048,
        NotificationsPage = 27049,
        QuickStoreTransactionPage = 27050
    }
}
