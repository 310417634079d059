namespace BLL.Recruitment.Services
{
    public interface IRecruitJobCandidatesService
    {
    }
}
