/*
 * Holds three optional decimal amounts: a total, a KPI percentage and a competency percentage.
 * Each is null until it is set.
 */
namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class AppraisalSettingDetailModel
    {
        public decimal? Total { get; set; }
        public decimal? KPIPercentage { get; set; }
        public decimal? CompetencyPercentage { get; set; }
    }
}
