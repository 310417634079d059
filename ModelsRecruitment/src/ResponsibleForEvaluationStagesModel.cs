namespace Models.Recruitment
{
    /// <summary>
    /// A user as the responsible-for-evaluation-stages grid lists it; IsChecked when the user is responsible.
    /// </summary>
    public class ResponsibleForEvaluationStagesModel
    {
        public int? UserCode { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string SecurityGroupName { get; set; }
        public bool IsChecked { get; set; }
    }
}
