namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    /// <summary>
    /// Menus and privileges of the general information setup (cost centre chart, journal types),
    /// grouped by system and menu; ids in the general ledger's 27300 range.
    /// </summary>
    public static class AdminCommenSecMenusAndPriv
    {
        public static class SystemWhiteList
        {
            public static class OEGeneralInformation
            {
                public enum MenusAndPriv
                {
                    CostCenterChart = 27301,
                    AddCostCenterChart = 27302,
                    EditCostCenterChart = 27303,
                    SaveCostCenterChart = 27304,
                    DeleteCostCenterChart = 27305,
                    JournalTypes = 27306,
                    AddJournalTypes = 27307,
                    EditJournalTypes = 27308,
                    SaveJournalTypes = 27309,
                    DeleteJournalTypes = 27310
                }
            }
        }
    }
}
