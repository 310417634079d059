namespace Models.Recruitment
{
    public class VisaStatusModel
    {
        public int VisaStatusCode { get; set; }
    }
}
