/*
 * Survey category with a nullable code and English and Arabic names, extending QuickSearchModel.
 */
using Models.Base;

namespace Models.Survey
{
    public class SurveyCategoryModel : QuickSearchModel
    {
        public int? SurveyCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
