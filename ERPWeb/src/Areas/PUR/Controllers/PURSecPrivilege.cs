namespace ERPWeb.Areas.PUR.Controllers
{
    /// <summary>
    /// Privilege ids of the purchase order screens, in the purchasing's 27200 range.
    /// </summary>
    public enum PURSecPrivilege
    {
        PurchaseOrder = 27201,
        AddPurchaseOrder = 27202,
        EditPurchaseOrder = 27203,
        DeletePurchaseOrder = 27204,
        AddDirectPurchaseOrder = 27205,
        EditDirectPurchaseOrder = 27206,
        EditBackOrder = 27207,
        EditDirectBackOrder = 27208
    }
}
