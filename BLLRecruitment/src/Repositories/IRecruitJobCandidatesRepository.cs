/*
 * For one applicant, reads the job offers of a recruit job, and reads the candidate's name and
 * email as a RecruitEmployeeModel.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitJobCandidatesRepository
    {
        List<JobOfferModel> GetJobOffers(int recruitJobCode, int foreignerUserCode, Languages lang);

        RecruitEmployeeModel GetCandidateNameAndEmail(int foreignerUserCode);
    }
}
