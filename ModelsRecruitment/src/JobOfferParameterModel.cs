namespace Models.Recruitment
{
    public class JobOfferParameterModel
    {
        public int JobOfferParameterCode { get; set; }
    }
}
