namespace Models.Recruitment
{
    /// <summary>
    /// An offer parameter a published job uses, in its step order.
    /// </summary>
    public class RecruitJobOfferParameterModel
    {
        public int RecruitJobCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        public int? StepNumber { get; set; }
        public byte? ParameterType { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
