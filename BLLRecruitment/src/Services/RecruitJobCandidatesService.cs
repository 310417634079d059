using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class RecruitJobCandidatesService : IRecruitJobCandidatesService
    {
        private readonly IRecruitJobCandidatesRepository _repository;

        public RecruitJobCandidatesService(IRecruitJobCandidatesRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The offers made to the candidate for the job, the latest first.
        /// </summary>
        public List<JobOfferModel> GetJobOffer(Languages lang, int recruitJobCode, int foreignerUserCode)
        {
            return _repository.GetJobOffers(recruitJobCode, foreignerUserCode, lang);
        }

        /// <summary>
        /// The candidate's names and e-mail from the CV; null when the candidate has none.
        /// </summary>
        public RecruitEmployeeModel GetCandidateNameAndEmail(int foreignerUserCode)
        {
            return _repository.GetCandidateNameAndEmail(foreignerUserCode);
        }
    }
}
