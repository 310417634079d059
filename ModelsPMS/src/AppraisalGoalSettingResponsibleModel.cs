namespace Models.PMS
{
    /// <summary>
    /// Who is responsible for a goal setting detail: a department, a position or a user.
    /// </summary>
    public class AppraisalGoalSettingResponsibleModel
    {
        public int? ResponsibleCode { get; set; }
        public int AppraisalGoalSettingDetailCode { get; set; }
        public string DepartmentCode { get; set; }
        public string PositionCode { get; set; }
        public string DepartmentName { get; set; }
        public string PositionName { get; set; }
        public int? SecurityUserCode { get; set; }
    }
}
