namespace Models.Recruitment
{
    public class EndorsementModel
    {
        public int EndorsementCode { get; set; }
    }
}
