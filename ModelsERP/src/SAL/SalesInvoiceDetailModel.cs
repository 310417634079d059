/*
 * Describes one line of a sales invoice: the item, unit, store and cost center by code, the
 * quantity and unit price, a discount, up to five tax slots and the resulting total.
 * CalculateTotalPrice derives TotalPrice only from values already stored on the line. Callers
 * therefore fill in the price, discount and tax amounts first and call it afterwards. Nothing here
 * computes the tax or discount amounts from their rates.
 */
#region

using Models.ERP.GL;
using Models.ERP.INV;
using Models.ERP.Resources.SAL;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.ERP.SAL;

public class SalesInvoiceDetailModel
{
    public int? SalesInvoiceDetailCode { get; set; }
    public int SalesInvoiceCode { get; set; }
    public int CostCenterChartCode { get; set; }
    public int StoreCode { get; set; }
    public int ItemCardCode { get; set; }
    public int ItemUnitCode { get; set; }
    public decimal Quantity { get; set; }
    public decimal Count { get; set; }

    [Required(ErrorMessageResourceType = typeof(SaleRes), ErrorMessageResourceName = nameof(SaleRes.MsgUnitPriceRequired))]
    public decimal UnitPrice { get; set; }

    public int DiscountTypeCode { get; set; }
    public decimal DiscountRate { get; set; }
    public decimal UnitDiscountValue { get; set; }
    public decimal QuantityDiscountValue { get; set; }
    public decimal QuantityPrice { get; set; }
    /// <summary>
    /// Only the first tax slot has a non-nullable type code. Slots two to five take null codes when
    /// unused, and their values stay at the default of zero unless set.
    /// </summary>
    public int Tax1TypeCode { get; set; }
    public decimal Tax1TypeRate { get; set; }
    public decimal Tax1TypeValue { get; set; }
    public int? Tax2TypeCode { get; set; }
    public decimal Tax2TypeRate { get; set; }
    public decimal Tax2TypeValue { get; set; }
    public int? Tax3TypeCode { get; set; }
    public decimal Tax3TypeRate { get; set; }
    public decimal Tax3TypeValue { get; set; }
    public int? Tax4TypeCode { get; set; }
    public decimal Tax4TypeRate { get; set; }
    public decimal Tax4TypeValue { get; set; }
    public int? Tax5TypeCode { get; set; }
    public decimal Tax5TypeRate { get; set; }
    public decimal Tax5TypeValue { get; set; }
    public decimal TotalPrice { get; set; }
    public string? Notes { get; set; }

    public string? ItemCardName { get; set; }
    public string? ItemUnitName { get; set; }

    public ItemCardModel? ItemCard { get; set; }
    public ItemUnitModel? ItemUnit { get; set; }
    public SalesInvoiceModel? SalesInvoice { get; set; }
    public CostCenterChartModel? CostCenterChart { get; set; }
    public StoreModel? Store { get; set; }
    public DiscountTypeModel? DiscountType { get; set; }
    public TaxesTypeModel? Tax1Type { get; set; }
    public TaxesTypeModel? Tax2Type { get; set; }
    public TaxesTypeModel? Tax3Type { get; set; }
    public TaxesTypeModel? Tax4Type { get; set; }
    public TaxesTypeModel? Tax5Type { get; set; }

    /// <summary>
    /// Takes the gross price, subtracts the quantity discount and adds all five tax values; it
    /// reads neither the rates nor UnitDiscountValue. Example: UnitPrice 10, Quantity 3,
    /// QuantityDiscountValue 5, Tax1TypeValue 3.5 and the other taxes 0 give 10*3-5+3.5 = 28.5.
    /// </summary>
    public void CalculateTotalPrice()
    {
        TotalPrice = UnitPrice * Quantity - QuantityDiscountValue + Tax1TypeValue +
                     Tax2TypeValue + Tax3TypeValue + Tax4TypeValue + Tax5TypeValue;
    }
}
