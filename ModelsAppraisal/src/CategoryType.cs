/*
 * Two plain lookup shapes with no table attributes, each holding an Int16 code, an Arabic name and
 * a second name. CategoryTypeCode has the same type as
 * AppraisalCategoryTypeModel.CategoryTypeCode.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;

namespace Models.Appraisal
{
    public class CategoryTypeModel
    {
        public Int16 CategoryTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
    public class CalculationMethodModel
    {
        public Int16 CalculationMethodCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
