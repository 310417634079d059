namespace Models.Recruitment
{
    public class CompanySizeModel
    {
        public int CompanySizeCode { get; set; }
    }
}
