namespace ERPWeb.Areas.Inventory.Controllers
{
    /// <summary>
    /// Where a store transaction form returns to after saving.
    /// </summary>
    public enum BackMode
    {
        ListPage = 1
    }
}
