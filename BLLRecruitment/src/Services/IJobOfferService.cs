/*
 * Contract for candidates' job offers: reads by foreigner user or offer code, an offer with its
 * parameter values, a recruit job's parameters and name, the next serial number, and status
 * changes that return rows written. In JobOfferService, CancelJobOffer just calls
 * JobOfferChangeStatus with the status passed in.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IJobOfferService
    {
        List<JobOfferModel> GetJobOffersAppliedByForeignuserCode(int foreignerUserCode, Languages lang);

        JobOfferModel GetById(int jobOfferCode, Languages lang);

        JobOfferModel GetOfferDetailsById(int jobOfferCode, Languages lang);

        List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode);

        string GetJobName(int recruitJobCode, Languages lang);

        int GetMaxSerialNumber(int foreignerUserCode, int recruitJobCode);

        int JobOfferChangeStatus(int jobOfferCode, byte offerStatus);

        int CancelJobOffer(int jobOfferCode, Languages lang, byte offerStatus);
    }
}
