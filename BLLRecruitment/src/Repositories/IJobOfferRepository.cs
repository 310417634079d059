/*
 * Reads job offers by applicant or by key, with their details, parameters and job name, and sets
 * an offer's status by code.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IJobOfferRepository
    {
        List<JobOfferModel> GetByForeignerUser(int foreignerUserCode, Languages lang);

        JobOfferModel GetById(int jobOfferCode, Languages lang);

        List<JobOfferDetailModel> GetDetails(int jobOfferCode);

        List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode);

        string GetJobName(int recruitJobCode, Languages lang);

        /// <summary>
        /// The result is nullable, so an implementation can report no serial number for this
        /// applicant and job.
        /// </summary>
        int? GetHighestSerialNumber(int foreignerUserCode, int recruitJobCode);

        bool SetStatus(int jobOfferCode, byte offerStatus);
    }
}
