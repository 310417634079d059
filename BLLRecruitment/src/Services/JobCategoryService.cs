/*
 * Lists job categories under the quick-search lookup contract. GetAll hands the language to
 * IJobCategoryRepository and returns its list unchanged, with nothing filtered, sorted or cached
 * in this layer.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class JobCategoryService : IRecruitmentServiceWithQuickSearch<JobCategoryModel>
    {
        private readonly IJobCategoryRepository _repository;

        public JobCategoryService(IJobCategoryRepository repository)
        {
            _repository = repository;
        }

        public List<JobCategoryModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
