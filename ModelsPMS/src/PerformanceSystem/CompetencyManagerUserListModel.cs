namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A manager user who evaluates a competency type setting detail (what SaveCompetencyManagerEvaluation adds).
    /// </summary>
    public class CompetencyManagerUserListModel
    {
        public int? CompetencyManagerUserCode { get; set; }
        public int CompetencyTypeSettingDetailCode { get; set; }
        public int? SecurityUserCode { get; set; }
        public bool CanEdit { get; set; }
    }
}
