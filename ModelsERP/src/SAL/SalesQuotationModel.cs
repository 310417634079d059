/*
 * Models a sales quotation header: date, customer, payment term, optional price list, notes and
 * status, with linked customer, payment term and price list objects and its detail lines.
 * FillTitles derives the two titles and a date string from Customer and SalesQuotationDate. It
 * needs those set first and must be called again after they change. The date defaults to today's
 * local date, and Audit to a new object.
 */
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.PUR;
using Models.ERP.Resources.Common;
using Models.ERP.Resources.PUR;
using Models.ERP.Resources.SAL;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.SAL
{
    public class SalesQuotationModel
    {
        public SalesQuotationModel()
        {
            Audit = new CreateModifyModel();

            SalesQuotationDate = DateTime.Today;
        }

        public string TitleAr { get; set; }
        public string TitleEn { get; set; }
        public string SalesQuotationDateString { get; set; }

        /// <summary>
        /// Each title is the customer name, then " - ", then the date as yyyy-MM-dd, and starts
        /// with " - " when Customer is null. SalesQuotationDateString gets the same date text on
        /// its own.
        /// </summary>
        public void FillTitles()
        {
            TitleEn = string.Format("{0} - {1:yyyy-MM-dd}", Customer?.Name, SalesQuotationDate);
            TitleAr = string.Format("{0} - {1:yyyy-MM-dd}", Customer?.Arabic_Name, SalesQuotationDate);
            SalesQuotationDateString = string.Format("{0:yyyy-MM-dd}", SalesQuotationDate);
        }


        public int? SalesQuotationCode { get; set; }

        [Display(ResourceType = typeof(CommonRes), Name = "DateLabel")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(CommonRes), ErrorMessageResourceName = "DateLabel")]
        public DateTime SalesQuotationDate { get; set; }

        [Display(ResourceType = typeof(PersonRes), Name = "CustomerLabel")]
        [Required(ErrorMessageResourceType = typeof(PersonRes), ErrorMessageResourceName = "CustomerLabelRequired")]
        public int CustomerCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = "PaymentTermLabel")]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = "PaymentTermLabel")]
        public int PaymentTermCode { get; set; }

        /// <summary>
        /// This code is nullable, unlike the required customer and payment term codes, so a
        /// quotation can have no price list.
        /// </summary>
        [Display(ResourceType = typeof(SaleRes), Name = "PriceListLabel")]
        public int? PriceListCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = "LabelNotes")]
        public string Notes { get; set; }
        public byte Status { get; set; }
        public DateTime StatusDate { get; set; }
        public int StatusBy { get; set; }
        /// <summary>
        /// Computed on each read: true only when Status is 0, and false for any other value.
        /// </summary>
        public bool StatusIsActive { get { return Status == 0; } }

        public CreateModifyModel Audit { get; set; }

        public PersonModel Customer { get; set; }
        public PaymentTermModel PaymentTerm { get; set; }
        public PriceListModel PriceList { get; set; }

        public System.Collections.Generic.List<SalesQuotationDetailModel> SalesQuotationDetails { get; set; }
        public SalesQuotationDetailModel SalesQuotationDetail { get; set; }
        public bool IsDetails { get; set; }
    }
}
