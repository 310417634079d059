/*
 * Holds one sales quotation line with item and unit codes, quantity, unit price and a stored total
 * that this class never recalculates, plus navigation references to the quotation, item and unit.
 */
#region

using Models.ERP.INV;

#endregion

namespace Models.ERP.SAL;

public class SalesQuotationDetailModel
{
    public int? SalesQuotationDetailCode { get; set; }
    public int SalesQuotationCode { get; set; }
    public int ItemCardCode { get; set; }
    public int ItemUnitCode { get; set; }
    public decimal Quantity { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal TotalPrice { get; set; }
    public SalesQuotationModel? SalesQuotation { get; set; }
    public ItemCardModel? ItemCard { get; set; }
    public ItemUnitModel? ItemUnit { get; set; }
}
