/*
 * Describes one line of a sales invoice return, tied back to the invoice line by
 * SalesInvoiceDetailCode. It holds the invoiced, already-returned and return quantities, the unit
 * price and discounts, five tax slots and a total. CalculateTotalPrice derives TotalPrice from
 * stored values only, so the price, discount and tax values are set before it is called.
 */
#region

using Models.ERP.GL;
using Models.ERP.INV;
using Models.ERP.Resources.SAL;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.ERP.SAL;

public class SalesInvoiceReturnDetailModel
{
    public int? SalesInvoiceReturnDetailCode { get; set; }
    public int SalesInvoiceReturnCode { get; set; }
    public int SalesInvoiceDetailCode { get; set; }
    public int CostCenterChartCode { get; set; }
    public int StoreCode { get; set; }
    public int ItemCardCode { get; set; }
    public int ItemUnitCode { get; set; }
    public decimal Quantity { get; set; }
    /// <summary>
    /// QuantityReturned and QuantityInvoiced are stored only; nothing in this class compares
    /// Quantity with them.
    /// </summary>
    public decimal QuantityReturned { get; set; }
    public decimal QuantityInvoiced { get; set; }
    public decimal Count { get; set; }

    [Required(ErrorMessageResourceType = typeof(SaleRes), ErrorMessageResourceName = nameof(SaleRes.MsgUnitPriceRequired))]
    public decimal UnitPrice { get; set; }

    public decimal UnitDiscountValue { get; set; }
    public decimal QuantityDiscountValue { get; set; }
    public decimal QuantityPrice { get; set; }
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
    public SalesInvoiceReturnModel? SalesInvoiceReturn { get; set; }
    public CostCenterChartModel? CostCenterChart { get; set; }
    public StoreModel? Store { get; set; }
    public TaxesTypeModel? Tax1Type { get; set; }
    public TaxesTypeModel? Tax2Type { get; set; }
    public TaxesTypeModel? Tax3Type { get; set; }
    public TaxesTypeModel? Tax4Type { get; set; }
    public TaxesTypeModel? Tax5Type { get; set; }


    /// <summary>
    /// Serial and IsSelected are plain fields that CalculateTotalPrice does not read.
    /// </summary>
    public int Serial { get; set; }
    public bool IsSelected { get; set; }

    /// <summary>
    /// Unlike the invoice line, this subtracts the per-unit discount before multiplying and ignores
    /// QuantityDiscountValue. Example: UnitPrice 10, UnitDiscountValue 1, Quantity 3, Tax1TypeValue
    /// 2.7 and the other taxes 0 give (10-1)*3+2.7 = 29.7.
    /// </summary>
    public void CalculateTotalPrice()
    {
        TotalPrice = (UnitPrice - UnitDiscountValue) * Quantity + Tax1TypeValue +
                     Tax2TypeValue + Tax3TypeValue + Tax4TypeValue + Tax5TypeValue;
    }
}
