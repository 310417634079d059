namespace Models.WorkFlow.AcademicDto
{
    public class AcademicFundStatusModel
    {
        public int? FundStatusCode { get; set; }
    }
}
