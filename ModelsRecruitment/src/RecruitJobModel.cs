namespace Models.Recruitment
{
    /// <summary>
    /// A job published for applicants, on a position.
    /// </summary>
    public class RecruitJobModel
    {
        public int RecruitJobCode { get; set; }
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public bool IsOnline { get; set; }
        public string UserCodeResponsibleEvaluation { get; set; }
        public int? GeneralTypeCode { get; set; }
        public int? JobTypeCode { get; set; }
    }
}
