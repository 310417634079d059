namespace Models.PMS
{
    /// <summary>
    /// A goal of an appraisal setting: the company goal it serves, its goal type and its measure tool.
    /// </summary>
    public class AppraisalGoalSettingModel
    {
        public int? AppraisalGoalSettingCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        public int? CompanyGoalCode { get; set; }
        public int? GoalTypeCode { get; set; }
        public int? MeasureToolCode { get; set; }
    }
}
