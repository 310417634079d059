/*
 * Lists job offer parameter groups under the quick-search lookup contract. GetAll passes the
 * requested language to IJobOfferParameterGroupRepository and returns its list unchanged, with no
 * filtering, ordering or caching added here.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class JobOfferParameterGroupService : IRecruitmentServiceWithQuickSearch<JobOfferParameterGroupModel>
    {
        private readonly IJobOfferParameterGroupRepository _repository;

        public JobOfferParameterGroupService(IJobOfferParameterGroupRepository repository)
        {
            _repository = repository;
        }

        public List<JobOfferParameterGroupModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
