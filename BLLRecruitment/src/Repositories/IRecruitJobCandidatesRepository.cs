namespace BLL.Recruitment.Repositories
{
    public interface IRecruitJobCandidatesRepository
    {
    }
}
