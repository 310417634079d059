using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The small code lists of the applicant portal, each with its English and Arabic name.
    /// </summary>
    public class RecruitmentLookupService : IRecruitmentLookupService
    {
        private readonly IRecruitmentLookupRepository _repository;

        public RecruitmentLookupService(IRecruitmentLookupRepository repository)
        {
            _repository = repository;
        }

        public List<LookupModel> GetContactTypes()
        {
            return _repository.GetContactTypes();
        }

        public List<LookupModel> GetSkillLevels()
        {
            return _repository.GetSkillLevels();
        }
    }
}
