namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A period of an appraisal setting to choose from ([PMS].AppraisalSettingPeriods).
    /// </summary>
    public class AppraisalSettingPeriodListModel
    {
        public int AppraisalSettingPeriodCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
