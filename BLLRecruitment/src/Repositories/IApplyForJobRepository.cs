using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IApplyForJobRepository
    {
        List<ApplyForJobModel> GetByForeignerUser(Languages lang, int foreignerUserCode);

        ApplyForJobModel GetByAppliedJob(int foreignerUserCode, int recruitJobCode);

        /// <summary>
        /// Writes the submission fields onto the applicant's application for the job; false when there is none.
        /// </summary>
        bool Edit(ApplyForJobModel model);
    }
}
