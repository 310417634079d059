/*
 * Returns the JobOfferParameterGroup look-up list, ordered by JobOfferParameterGroupCode, with
 * each name in the requested language.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class JobOfferParameterGroupRepository : IJobOfferParameterGroupRepository
    {
        private readonly RecruitmentEntities _context;

        public JobOfferParameterGroupRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Arabic picks Arabic_Name and any other language picks Name. The flag is worked out once,
        /// before the query, and carried into it as a value.
        /// </summary>
        public List<JobOfferParameterGroupModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            return _context.JobOfferParameterGroup.AsNoTracking().OrderBy(p => p.JobOfferParameterGroupCode)
                .Select(p => new JobOfferParameterGroupModel { JobOfferParameterGroupCode = p.JobOfferParameterGroupCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
