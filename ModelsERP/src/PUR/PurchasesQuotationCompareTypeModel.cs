/*
 * Describes a way of comparing purchase quotations with bilingual names and flags; a new instance
 * starts active and not default.
 */
namespace Models.ERP.PUR
{
    public class PurchasesQuotationCompareTypeModel
    {
        public PurchasesQuotationCompareTypeModel()
        {
            IsActive = true;
        }
        public int? PurchasesQuotationCompareTypeCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
    }
}
