/*
 * Contract for published recruit jobs: fetch by code and language, job name, offer parameters per
 * job and language, a foreigner user's total applications, deleting all recruit jobs, and
 * OperationResult.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitJobService
    {
        int OperationResult { get; }

        RecruitJobModel GetById(int recruitJobCode, Languages lang);

        string GetJobName(int recruitJobCode, Languages lang);

        List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode, Languages lang);

        int GetTotalApplicationsByForeigner(int foreignerUserCode);

        void DeleteAllRecruitJobs();
    }
}
