namespace Models.PMS
{
    /// <summary>
    /// A position of the chosen sections that a competency element applies to.
    /// </summary>
    public class CompetencyElementPositionModel
    {
        public int CompetencyElementPositionCode { get; set; }
        public int CompetencyElementCode { get; set; }
        public string PositionCode { get; set; }
        public bool IsSelected { get; set; }
        public string PositionName { get; set; }
        public string LevelName { get; set; }
    }
}
