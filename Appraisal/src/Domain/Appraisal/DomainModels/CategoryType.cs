/*
 * Two lookup records, CategoryType and CalculationMethod, each pairing a short code with an Arabic
 * and a default name and listing the records that point back to it.
 */
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    public class CategoryType
    {
        public short CategoryTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }


        public virtual ICollection<AppraisalCategoryType> AppraisalCategoryTypes { get; set; }
    }

    public class CalculationMethod
    {
        public short CalculationMethodCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }

        public virtual ICollection<AppraisalCategory> AppraisalCategories { get; set; }
    }
}
