/*
 * Lists positions for a language: all of them, those not online, and those not online for one
 * applicant, where JobService flags the applicant's choices and lists them first.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IJobService
    {
        List<JobModel> GetAll(Languages lang);

        List<JobModel> GetNotOnlineJobs(Languages lang);

        List<JobModel> GetNotOnlineJobsByRecruitEmployee(Languages lang, int recruitEmployeeCode);
    }
}
