/*
 * Reads a recruit job and its offer parameters, and counts an applicant's applications and
 * undeclared positions by foreigner user code.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitJobRepository
    {
        RecruitJobModel GetById(int recruitJobCode, Languages lang);

        List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode);

        int CountApplications(int foreignerUserCode);

        int CountUndeclaredPositions(int foreignerUserCode);

        /// <summary>
        /// Takes no key or filter.
        /// </summary>
        void RemoveAll();
    }
}
