namespace Models.PMS
{
    /// <summary>
    /// A level of a competency element with its description.
    /// </summary>
    public class CompetencyElementLevelModel
    {
        public int CompetencyElementLevelCode { get; set; }
        public int CompetencyElementCode { get; set; }
        public byte LevelCode { get; set; }
        public string DescriptionAr { get; set; }
        public string DescriptionEn { get; set; }
        public bool IsSelected { get; set; }
        public string LevelName { get; set; }
    }
}
