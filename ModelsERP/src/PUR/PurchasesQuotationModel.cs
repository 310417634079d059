/*
 * Holds a purchase quotation header from one supplier: quotation and shipment dates, notes, an
 * optional payment term, the consolidated request code and the detail lines. The supplier and both
 * dates carry Required rules, and their localized labels and messages come from the purchase and
 * inventory resources. Both dates edit and display as yyyy-MM-dd through DisplayFormat with
 * ApplyFormatInEditMode.
 */
using Models.ERP.Common;
using Models.ERP.Resources.INV;
using Models.ERP.Resources.PUR;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PurchasesQuotationModel
    {
        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.LabelNumberRequest))]
        public int? PurchasesQuotationCode { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.SupplierLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.SupplierLabel))]
        public int SupplierCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.LabelRequestDate))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.LabelRequestDate))]
        public DateTime PurchasesQuotationDate { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.LabelNotes))]
        public string Notes { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.LabelShipmentDate))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.LabelShipmentDate))]
        public DateTime ShipmentDate { get; set; }

        /// <summary>
        /// Non-nullable here, so an unset value reads as 0, whereas the same field on
        /// PurchasesOrderModel is nullable.
        /// </summary>
        public int ConslidatedPurchasesRequestCode { get; set; }

        /// <summary>
        /// Optional; PaymentTerm below is filled only when the term is loaded.
        /// </summary>
        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.PaymentTermLabel))]
        public int? PaymentTermCode { get; set; }

        public PersonModel Supplier { get; set; }
        public PaymentTermModel PaymentTerm { get; set; }

        /// <summary>
        /// Not created by this class, so callers must handle null before adding or reading lines.
        /// </summary>
        public ICollection<PurchasesQuotationDetailModel> PurchasesQuotationDetails { get; set; }
    }
}
