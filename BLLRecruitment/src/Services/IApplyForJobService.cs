/*
 * Contract for an applicant's job applications: listing by language and foreigner user, fetching
 * one by user and recruit job, and editing, whose outcome is read afterwards from OperationResult.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IApplyForJobService
    {
        int OperationResult { get; }

        List<ApplyForJobModel> GetAppliedJobsByForeignerUser(Languages lang, int foreignerUserCode);

        ApplyForJobModel GetByAppliedJob(int foreignerUserCode, int recruitJobCode);

        void Edit(ApplyForJobModel model);
    }
}
