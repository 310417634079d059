namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A period of an appraisal setting ([PMS].AppraisalSettingPeriods).
    /// </summary>
    public class AppraisalSettingPeriodGridModel
    {
        public int AppraisalSettingPeriodCode { get; set; }
        public int AppraisalSettingCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
