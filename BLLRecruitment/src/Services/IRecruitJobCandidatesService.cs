/*
 * Reads a candidate's job offers for one recruit job in a language, and a RecruitEmployeeModel for
 * a foreigner user.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitJobCandidatesService
    {
        List<JobOfferModel> GetJobOffer(Languages lang, int recruitJobCode, int foreignerUserCode);

        RecruitEmployeeModel GetCandidateNameAndEmail(int foreignerUserCode);
    }
}
