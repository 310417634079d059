/*
 * Lists positions (Job rows) by JobCode with names in the chosen language, optionally leaving out
 * those that already have an online RecruitJob. Also reads a recruit employee's undeclared
 * position codes.
 */
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class JobRepository : IJobRepository
    {
        private readonly RecruitmentEntities _context;

        public JobRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<JobModel> GetAll(Languages lang)
        {
            return Query(lang, _context.Job.AsNoTracking()).ToList();
        }

        public List<JobModel> GetNotOnlineJobs(Languages lang)
        {
            // Not run on its own: it is nested into the next query, so Contains becomes a subquery
            // in a single SQL statement. Jobs A, B and C, with an online RecruitJob for position
            // B, give A and C.
            var online = _context.RecruitJob.Where(p => p.IsOnline).Select(p => p.PositionCode);
            return Query(lang, _context.Job.AsNoTracking().Where(p => !online.Contains(p.JobCode))).ToList();
        }

        public List<string> GetUndeclaredPositionCodes(int recruitEmployeeCode)
        {
            return _context.RecruitEmployeeUndeclaredPosition.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)
                .Select(p => p.PositionCode).ToList();
        }

        /// <summary>
        /// Shared ordering and projection: sorted by JobCode, with Arabic picking Arabic_Name and
        /// any other language picking Name.
        /// </summary>
        private static IQueryable<JobModel> Query(Languages lang, IQueryable<Job> rows)
        {
            var arabic = lang == Languages.Arabic;
            return rows.OrderBy(p => p.JobCode).Select(p => new JobModel { JobCode = p.JobCode, Name = arabic ? p.Arabic_Name : p.Name });
        }
    }
}
