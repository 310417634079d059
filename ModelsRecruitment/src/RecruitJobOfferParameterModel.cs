namespace Models.Recruitment
{
    public class RecruitJobOfferParameterModel
    {
    }
}
