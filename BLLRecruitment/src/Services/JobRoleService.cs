/*
 * Lists job roles under the quick-search lookup contract. GetAll hands the language to
 * IJobRoleRepository and returns its list unchanged, with nothing filtered, sorted or cached here.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class JobRoleService : IRecruitmentServiceWithQuickSearch<JobRoleModel>
    {
        private readonly IJobRoleRepository _repository;

        public JobRoleService(IJobRoleRepository repository)
        {
            _repository = repository;
        }

        public List<JobRoleModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
