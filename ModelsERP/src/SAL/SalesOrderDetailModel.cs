/*
 * Holds one sales order line: the item and unit by code, quantity, unit price and total, with
 * navigation references. TotalPrice is stored as given, and nothing here computes it from quantity
 * and price.
 */
#region

using Models.ERP.INV;

#endregion

namespace Models.ERP.SAL;

public class SalesOrderDetailModel
{
    public int? SalesOrderDetailCode { get; set; }
    public int SalesOrderCode { get; set; }
    public int ItemCardCode { get; set; }
    public int ItemUnitCode { get; set; }
    public decimal Quantity { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal TotalPrice { get; set; }
    public SalesOrderModel? SalesOrder { get; set; }
    public ItemCardModel? ItemCard { get; set; }
    public ItemUnitModel? ItemUnit { get; set; }
}
