/*
 * Returns the job-category look-up list, ordered by code, with names in the requested language.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class JobCategoryRepository : IJobCategoryRepository
    {
        private readonly RecruitmentEntities _context;

        public JobCategoryRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Arabic picks Arabic_Name and every other Languages value picks Name. No rows give an
        /// empty list, never null.
        /// </summary>
        public List<JobCategoryModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            return _context.JobCategory.AsNoTracking().OrderBy(p => p.JobCategoryCode)
                .Select(p => new JobCategoryModel { JobCategoryCode = p.JobCategoryCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
