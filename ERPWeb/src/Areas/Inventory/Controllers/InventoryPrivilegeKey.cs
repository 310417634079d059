namespace ERPWeb.Areas.Inventory.Controllers
{
    /// <summary>
    /// Privilege ids of the item unit and item group screens, in the inventory's 27000 range.
    /// </summary>
    public enum InventoryPrivilegeKey
    {
        ItemUnit = 27001,
        AddItemUnit = 27002,
        EditItemUnit = 27003,
        DeleteItemUnit = 27004,
        ImportItemUnit = 27005,
        ItemGroup = 27006,
        AddItemGroup = 27007,
        EditItemGroup = 27008,
        DeleteItemGroup = 27009,
        ChangeHierarchy = 27010
    }
}
