namespace Models.Recruitment
{
    public class WorkSiteModel
    {
        public int WorkSiteCode { get; set; }
    }
}
