/*
 * Carries one purchase invoice line: the store, cost center, item and unit, quantities, prices,
 * discounts, five tax slots and a total, with objects for the related records. CalculateTotalPrice
 * builds TotalPrice only from values already on the object. Callers must therefore fill the price,
 * discount, quantity and tax values before calling it.
 */
using Models.ERP.GL;
using Models.ERP.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PurchasesInvoiceDetailModel
    {
        public int? PurchasesInvoiceDetailCode { get; set; }
        public int PurchasesInvoiceCode { get; set; }
        public int CostCenterChartCode { get; set; }
        public int StoreCode { get; set; }
        public int ItemCardCode { get; set; }
        public int ItemUnitCode { get; set; }
        public decimal Quantity { get; set; }
        public decimal Count { get; set; }
        [Required(ErrorMessageResourceType = typeof(Resources.PUR.PurchaseRes),
                ErrorMessageResourceName = "MsgUnitPriceRequired")]
        public decimal UnitPrice { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal UnitDiscountValue { get; set; }
        public decimal QuantityDiscountValue { get; set; }
        public decimal QuantityPrice { get; set; }
        public decimal AdditionalCosts { get; set; }
        /// <summary>
        /// Only the first tax slot has a non-nullable code; the codes of slots two to five may be
        /// null.
        /// </summary>
        public int Tax1TypeCode { get; set; }
        public decimal Tax1TypeRate { get; set; }
        /// <summary>
        /// Each TaxNTypeValue is an amount that CalculateTotalPrice adds as it stands. Nothing here
        /// derives it from the matching rate.
        /// </summary>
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

        public string ItemCardName { get; set; }
        public string ItemUnitName { get; set; }

        #region "Master Data"
        public ItemCardModel ItemCard { get; set; }
        public ItemUnitModel ItemUnit { get; set; }
        #endregion

        #region "Purchases Data"
        public PurchasesInvoiceModel PurchasesInvoice { get; set; }
        public CostCenterChartModel CostCenterChart { get; set; }
        public StoreModel Store { get; set; }
        public TaxesTypeModel Tax1Type { get; set; }
        public TaxesTypeModel Tax2Type { get; set; }
        public TaxesTypeModel Tax3Type { get; set; }
        public TaxesTypeModel Tax4Type { get; set; }
        public TaxesTypeModel Tax5Type { get; set; }
        #endregion
        #endregion

        #region Operations
        /// <summary>
        /// Subtracts the per-unit discount from the unit price, multiplies by Quantity, then adds
        /// the five tax values. DiscountRate, QuantityDiscountValue, QuantityPrice, AdditionalCosts
        /// and the tax rates are not read here.
        /// </summary>
        public void CalculateTotalPrice()
        {
            // Worked example: UnitPrice 100, UnitDiscountValue 10, Quantity 3, Tax1TypeValue 27
            // and the other taxes 0 give (90 × 3) + 27 = 297. A discount above the price makes the
            // first term negative.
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
