namespace Models.Recruitment
{
    /// <summary>
    /// The value an offer gives one of the job's offer parameters (salary, allowance, ...).
    /// </summary>
    public class JobOfferDetailModel
    {
        public int? JobOfferDetailCode { get; set; }
        public int? JobOfferCode { get; set; }
        public int JobOfferParameterCode { get; set; }
        public int? OrderNo { get; set; }
        public byte? ParameterType { get; set; }
        public string ParameterName { get; set; }
        public string ParameterNameAr { get; set; }
        public string ParameterValue { get; set; }
        public string ParameterValue2 { get; set; }
        public string ParameterValueEn { get; set; }
    }
}
