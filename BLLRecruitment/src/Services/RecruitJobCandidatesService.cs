using BLL.Recruitment.Repositories;

namespace BLL.Recruitment.Services
{
    public class RecruitJobCandidatesService : IRecruitJobCandidatesService
    {
        private readonly IRecruitJobCandidatesRepository _repository;

        public RecruitJobCandidatesService(IRecruitJobCandidatesRepository repository)
        {
            _repository = repository;
        }
    }
}
