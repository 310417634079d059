using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The offers made to candidates and the parameter values each gives.
    /// </summary>
    public class JobOfferService : IJobOfferService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IJobOfferRepository _repository;

        public JobOfferService(IRecruitmentUoW uow, IJobOfferRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public List<JobOfferModel> GetJobOffersAppliedByForeignuserCode(int foreignerUserCode, Languages lang)
        {
            return _repository.GetByForeignerUser(foreignerUserCode, lang);
        }

        public JobOfferModel GetById(int jobOfferCode, Languages lang)
        {
            return _repository.GetById(jobOfferCode, lang);
        }

        /// <summary>
        /// The offer with its parameter values; an empty offer (no values) when there is none.
        /// </summary>
        public JobOfferModel GetOfferDetailsById(int jobOfferCode, Languages lang)
        {
            var offer = _repository.GetById(jobOfferCode, lang) ?? new JobOfferModel();
            offer.JobOfferDetails = offer.JobOfferCode.HasValue ? _repository.GetDetails(offer.JobOfferCode.Value) : new List<JobOfferDetailModel>();
            return offer;
        }

        public List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode)
        {
            return _repository.GetJobOfferParameters(recruitJobCode);
        }

        public string GetJobName(int recruitJobCode, Languages lang)
        {
            return _repository.GetJobName(recruitJobCode, lang);
        }

        /// <summary>
        /// The serial number the next offer to the candidate for the job takes: one above the
        /// highest given so far, 1 for the first.
        /// </summary>
        public int GetMaxSerialNumber(int foreignerUserCode, int recruitJobCode)
        {
            return (_repository.GetHighestSerialNumber(foreignerUserCode, recruitJobCode) ?? 0) + 1;
        }

        /// <summary>
        /// Sets the offer's status (the candidate's answer); returns the rows written, 0 when there
        /// is no such offer.
        /// </summary>
        public int JobOfferChangeStatus(int jobOfferCode, byte offerStatus)
        {
            return _repository.SetStatus(jobOfferCode, offerStatus) ? _uow.Commit() : 0;
        }

        public int CancelJobOffer(int jobOfferCode, Languages lang, byte offerStatus)
        {
            return JobOfferChangeStatus(jobOfferCode, offerStatus);
        }
    }
}
