/*
 * Survey type with names in two languages, Measurable and WithoutCategories flags and a list of
 * its categories, extending QuickSearchModel.
 */
using Models.Base;
using System.Collections.Generic;

namespace Models.Survey
{
    public class SurveyTypeModel : QuickSearchModel
    {
        public int? SurveyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool Measurable { get; set; }
        public bool WithoutCategories { get; set; }
        public List<SurveyCategoryModel> SurveyTypeCategories { get; set; }
    }

}
