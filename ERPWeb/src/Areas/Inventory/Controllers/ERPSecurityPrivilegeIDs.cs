namespace ERPWeb.Areas.Inventory.Controllers
{
    /// <summary>
    /// Privilege ids of the item type and stocktaking screens, in the inventory's 27000 range.
    /// </summary>
    public enum ERPSecurityPrivilegeIDs
    {
        ItemType = 27021,
        AddItemType = 27022,
        EditItemType = 27023,
        SaveItemType = 27024,
        DeleteItemType = 27025,
        SecPriv_InventoryStocktaking_View = 27026,
        SecPriv_InventoryStocktaking_Add = 27027,
        SecPriv_InventoryStocktaking_Edit = 27028,
        SecPriv_InventoryStocktaking_Delete = 27029
    }
}
