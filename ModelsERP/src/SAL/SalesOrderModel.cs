/*
 * Models a sales order header: date, customer, payment term, quotation, currency, notes and status
 * fields, with the linked customer, payment term and quotation objects and its detail lines.
 * FillTitles reads Customer and SalesOrderDate to build the two title strings, so both should be
 * set before it is called. The titles are not updated when either value changes later. Required,
 * range and display attributes draw their labels and messages from resource classes.
 */
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.PUR;
using Models.ERP.Resources.Common;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.PUR;
using Models.ERP.Resources.SAL;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.SAL
{
    public class SalesOrderModel
    {
        /// <summary>
        /// The order date defaults to DateTime.Today, which is the local date with the time at
        /// midnight. Audit starts as a new object.
        /// </summary>
        public SalesOrderModel()
        {
            Audit = new CreateModifyModel();

            SalesOrderDate = DateTime.Today;
        }

        public string TitleAr { get; set; }
        public string TitleEn { get; set; }

        /// <summary>
        /// Each title is the customer name in one language, then " - ", then the date as
        /// yyyy-MM-dd. With no customer, the null-conditional gives null, which string.Format
        /// writes as empty, so the title then begins with " - ".
        /// </summary>
        public void FillTitles()
        {
            TitleEn = string.Format("{0} - {1:yyyy-MM-dd}", Customer?.Name, SalesOrderDate);
            TitleAr = string.Format("{0} - {1:yyyy-MM-dd}", Customer?.Arabic_Name, SalesOrderDate);
        }

        public int? SalesOrderCode { get; set; }

        [Display(ResourceType = typeof(CommonRes), Name = "DateLabel")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(CommonRes), ErrorMessageResourceName = "DateLabel")]
        public DateTime SalesOrderDate { get; set; }

        [Display(ResourceType = typeof(PersonRes), Name = "CustomerLabel")]
        [Required(ErrorMessageResourceType = typeof(PersonRes), ErrorMessageResourceName = "CustomerLabelRequired")]
        public int CustomerCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = "PaymentTermLabel")]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = "PaymentTermLabel")]
        public int PaymentTermCode { get; set; }

        [Display(ResourceType = typeof(SaleRes), Name = "SalesQuotationLabel")]
        public int SalesQuotationCode { get; set; }

        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "CurrencyLabel")]
        [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "CurrencyCodeRequired")]
        [Range(0, 255, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "CurrencyCodeRequired")]
        public byte CurrencyCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = "LabelNotes")]
        public string Notes { get; set; }
        public byte Status { get; set; }
        public DateTime StatusDate { get; set; }
        public int StatusBy { get; set; }
        public CreateModifyModel Audit { get; set; }

        public PersonModel Customer { get; set; }
        public PaymentTermModel PaymentTerm { get; set; }
        public SalesQuotationModel SalesQuotation { get; set; }

        public System.Collections.Generic.List<SalesOrderDetailModel> SalesOrderDetails { get; set; }
        public SalesOrderDetailModel SalesOrderDetail { get; set; }
        public bool IsDetails { get; set; }
    }
}
