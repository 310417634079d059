/*
 * Holds a purchase order header: supplier, order and shipment dates, notes, currency, status and
 * audit data, plus the list of PurchasesOrderDetailModel lines. Several read-only properties
 * derive values on demand from Supplier, PurchasesOrderDate, the detail lines and Audit. The
 * stored titles are filled only by FillTitles, so Supplier and the date must be set before it is
 * called.
 */
using Models.Base;
using Models.ERP.Common;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.INV;
using Models.ERP.Resources.PUR;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Models.ERP.PUR
{
    public class PurchasesOrderModel
    {
        public string TitleAr { get; set; }
        public string TitleEn { get; set; }
        /// <summary>
        /// Builds each title as the supplier name, " - ", then the date formatted yyyy-MM-dd. If
        /// Supplier is null, the null-conditional leaves the name empty, giving " - " followed by
        /// the date. The titles are plain properties, so they go stale if Supplier or the date
        /// change later. The date uses the current culture's calendar, since no culture is passed.
        /// </summary>
        public void FillTitles()
        {
            TitleEn = $"{Supplier?.Name} - {PurchasesOrderDate:yyyy-MM-dd}";
            TitleAr = $"{Supplier?.Arabic_Name} - {PurchasesOrderDate:yyyy-MM-dd}";
        }

        public Nullable<int> PurchasesOrderCode { get; set; }
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.SupplierLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.SupplierLabel))]
        public int SupplierCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.LabelRequestDate))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.LabelRequestDate))]
        public DateTime PurchasesOrderDate { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.LabelNotes))]
        public string Notes { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.LabelShipmentDate))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.LabelShipmentDate))]
        public DateTime ShipmentDate { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.ConslidatedPurchasesRequestCodeLabel))]
        public Nullable<int> ConslidatedPurchasesRequestCode { get; set; }

        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.CurrencyLabel))]
        public byte CurrencyCode { get; set; }
        public byte Status { get; set; }
        public Nullable<System.DateTime> StatusDate { get; set; }
        public Nullable<int> StatusBy { get; set; }
        public string StatusComment { get; set; }

        public PersonModel Supplier { get; set; }
        /// <summary>
        /// Not created by this class, so it may be null; TotalItemsPrice guards for that.
        /// </summary>
        public List<PurchasesOrderDetailModel> PurchasesOrderDetails { get; set; }
        public bool IsEditable { get; set; }

        /// <summary>
        /// Sums the stored TotalPrice of every line and converts the decimal sum to double; for
        /// example, lines of 10.5 and 4.5 give 15. A null or empty list gives null rather than 0,
        /// which lets no lines be told apart from a zero total.
        /// </summary>
        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.TotalItemsPriceLabel))]
        public Nullable<double> TotalItemsPrice
        {
            get
            {
                if (PurchasesOrderDetails != null && PurchasesOrderDetails.Count > 0)
                {
                    return Convert.ToDouble(PurchasesOrderDetails.Sum(p => p.TotalPrice));
                }
                return null;
            }
        }

        public int constConslidatedPurchasesRequestCode { get; set; }
        public Nullable<int> MasterRequestNo { get; set; }
        public bool IsConslidatedPurchasesRequest { get; set; }
        /// <summary>
        /// Not created by this class, unlike in ItemCategoryModel, so CreatedBy stays null until
        /// Audit is assigned.
        /// </summary>
        public CreateModifyModel Audit { get; set; }
        /// <summary>
        /// Read-only pass-through to Audit.CreatedBy; null when Audit is null.
        /// </summary>
        public Nullable<int> CreatedBy
        {
            get
            {
                if (Audit != null)
                    return Audit.CreatedBy;
                return null;
            }
        }
        /// <summary>
        /// Joins the yyyy-MM-dd date and the supplier name with no separator between them, unlike
        /// FillTitles; null when Supplier is not loaded.
        /// </summary>
        public string PurchasesOrderDisplayName
        {
            get
            {
                if (Supplier != null)
                    return PurchasesOrderDate.ToString("yyyy-MM-dd") + Supplier.Name;
                return null;
            }
        }

        /// <summary>
        /// The same as PurchasesOrderDisplayName but with the supplier's Arabic name.
        /// </summary>
        public string PurchasesOrderDisplayAr_Name
        {
            get
            {
                if (Supplier != null)
                    return PurchasesOrderDate.ToString("yyyy-MM-dd") + Supplier.Arabic_Name;
                return null;
            }
        }
    }
}
