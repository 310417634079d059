using System.Collections.Generic;
using System.Linq;
using DAL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The organisation's positions. A position is "not online" while no published job is open on
    /// it; applicants may ask to be considered for those (undeclared positions).
    /// </summary>
    public class JobService : IJobService
    {
        private readonly IJobRepository _repository;

        public JobService(IJobRepository repository)
        {
            _repository = repository;
        }

        public List<JobModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }

        public List<JobModel> GetNotOnlineJobs(Languages lang)
        {
            return _repository.GetNotOnlineJobs(lang);
        }

        /// <summary>
        /// The positions not online, with IsSelected on those the applicant has already asked for.
        /// </summary>
        public List<JobModel> GetNotOnlineJobsByRecruitEmployee(Languages lang, int recruitEmployeeCode)
        {
            var jobs = _repository.GetNotOnlineJobs(lang);
            var chosen = new HashSet<string>(_repository.GetUndeclaredPositionCodes(recruitEmployeeCode));
            jobs.ForEach(p => p.IsSelected = chosen.Contains(p.JobCode));
            return jobs.OrderByDescending(p => p.IsSelected).ToList();
        }
    }
}
