/*
 * Reads the job-role lookup list for display and maps each row to its code and a name in the
 * requested language. Rows come back in ascending code order and are read without change tracking.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class JobRoleRepository : IJobRoleRepository
    {
        private readonly RecruitmentEntities _context;

        public JobRoleRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<JobRoleModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            return _context.JobRole.AsNoTracking().OrderBy(p => p.JobRoleCode)
                .Select(p => new JobRoleModel { JobRoleCode = p.JobRoleCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
