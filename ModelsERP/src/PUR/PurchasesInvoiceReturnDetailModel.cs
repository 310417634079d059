/*
 * Carries one purchase return line and points back to the invoice line it comes from. Besides
 * Quantity it keeps returned and invoiced quantities, and it repeats the invoice line's price,
 * discount and five tax slots. It also has a serial number and a selection flag.
 * CalculateTotalPrice works as on the invoice line and reads only values already set.
 */
using Models.ERP.GL;
using Models.ERP.INV;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PurchasesInvoiceReturnDetailModel
    {
        public int? PurchasesInvoiceReturnDetailCode { get; set; }
        public int PurchasesInvoiceReturnCode { get; set; }
        /// <summary>
        /// Holds the code of the originating invoice line; unlike the return line's own code, it is
        /// not nullable.
        /// </summary>
        public int PurchasesInvoiceDetailCode { get; set; }
        public int CostCenterChartCode { get; set; }
        public int StoreCode { get; set; }
        public int ItemCardCode { get; set; }
        public int ItemUnitCode { get; set; }
        /// <summary>
        /// CalculateTotalPrice multiplies by this Quantity; QuantityReturned and QuantityInvoiced
        /// do not enter the total.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal QuantityReturned { get; set; }
        public decimal QuantityInvoiced { get; set; }
        public decimal Count { get; set; }
        [Required(ErrorMessageResourceType = typeof(Resources.PUR.PurchaseRes),
                ErrorMessageResourceName = "MsgUnitPriceRequired")]
        public decimal UnitPrice { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal UnitDiscountValue { get; set; }
        public decimal QuantityDiscountValue { get; set; }
        public decimal QuantityPrice { get; set; }
        /// <summary>
        /// As on the invoice line, only the first tax code is non-nullable; the codes of slots two
        /// to five may be null.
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
        public string Notes { get; set; }

        #region Navigation Properties

        public String ItemCardName { get; set; }
        public string ItemUnitName { get; set; }

        #region "Master Data"
        public ItemCardModel ItemCard { get; set; }
        public ItemUnitModel ItemUnit { get; set; }
        #endregion

        #region "Setup Data"
        public PurchasesInvoiceReturnModel PurchasesInvoiceReturn { get; set; }
        public CostCenterChartModel CostCenterChart { get; set; }
        public StoreModel Store { get; set; }
        public TaxesTypeModel Tax1Type { get; set; }
        public TaxesTypeModel Tax2Type { get; set; }
        public TaxesTypeModel Tax3Type { get; set; }
        public TaxesTypeModel Tax4Type { get; set; }
        public TaxesTypeModel Tax5Type { get; set; }
        #endregion
        #endregion

        #region Drived Property
        /// <summary>
        /// A plain settable number; nothing in this class assigns or derives it.
        /// </summary>
        public int Serial { get; set; }
        #endregion

        #region UI Property

        /// <summary>
        /// A settable flag; no shown code here reads it.
        /// </summary>
        public bool IsSelected { get; set; }

        #endregion

        #region Operations
        /// <summary>
        /// Total = (UnitPrice − UnitDiscountValue) × Quantity + the five tax values. For example,
        /// UnitPrice 50, discount 5, Quantity 2 and Tax1TypeValue 9 give 45 × 2 + 9 = 99.
        /// </summary>
        public void CalculateTotalPrice()
        {
            // Uses Quantity, not QuantityReturned. A returned amount gives the right total only if
            // the caller has placed it in Quantity, and the tax values must already be set for
            // that quantity.
            TotalPrice = ((UnitPrice - UnitDiscountValue) * Quantity) +
                            Tax1TypeValue +
                            Tax2TypeValue +
                            Tax3TypeValue +
                            Tax4TypeValue +
                            Tax5TypeValue;
        }
        #endregion

    }
}
