/*
 * Reads the job-type lookup list for display and maps each row to its code and a name in the
 * requested language. Rows come back in ascending code order and are read without change tracking.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class JobTypeRepository : IJobTypeRepository
    {
        private readonly RecruitmentEntities _context;

        public JobTypeRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<JobTypeModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            return _context.JobType.AsNoTracking().OrderBy(p => p.JobTypeCode)
                .Select(p => new JobTypeModel { JobTypeCode = p.JobTypeCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
