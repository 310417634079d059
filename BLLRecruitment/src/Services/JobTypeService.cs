/*
 * Lists job types under the quick-search lookup contract. GetAll hands the language to
 * IJobTypeRepository and returns its list unchanged, with nothing filtered, sorted or cached here.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class JobTypeService : IRecruitmentServiceWithQuickSearch<JobTypeModel>
    {
        private readonly IJobTypeRepository _repository;

        public JobTypeService(IJobTypeRepository repository)
        {
            _repository = repository;
        }

        public List<JobTypeModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
