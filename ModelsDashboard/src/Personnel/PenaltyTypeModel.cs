namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// Penalty count of one department, with the colour as stored (a BGR number).
    /// </summary>
    public class PenaltyTypeModel
    {
        public int DepartmentCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Abbreviation { get; set; }
        public int CountOfDepartmentPenalty { get; set; }
        public double MYColor { get; set; }
    }
}
