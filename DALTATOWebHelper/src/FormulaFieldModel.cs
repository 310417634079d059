namespace DALTATOWeb.Helper
{
    /// <summary>
    /// Values written into a report's formula fields: the company and user lines of the header, the
    /// printing user and the period of the report. Text values are given already quoted.
    /// </summary>
    public class FormulaFieldModel
    {
        public string Company { get; set; }
        public string UserName { get; set; }
        public int? SecurityUserLogin { get; set; }
        public string MyMonth { get; set; }
        public string ConMonth { get; set; }
        public string MyYear { get; set; }
    }
}
