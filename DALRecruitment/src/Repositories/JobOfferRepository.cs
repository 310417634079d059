/*
 * Reads job offers made to candidates and the offers' parameter values, and changes an offer's
 * status. Offer reads share Query, which left-joins RecruitJob for the job name in the chosen
 * language and lists the highest JobOfferCode first. GetDetails left-joins JobOfferParameter in
 * the same way to name each value. GetHighestSerialNumber gives the last serial used for a
 * candidate and job. SetStatus edits a tracked offer, which is saved only when the context saves.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class JobOfferRepository : IJobOfferRepository
    {
        private readonly RecruitmentEntities _context;

        public JobOfferRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns all offers to the candidate, newest code first, or an empty list when there are
        /// none.
        /// </summary>
        public List<JobOfferModel> GetByForeignerUser(int foreignerUserCode, Languages lang)
        {
            return Query(lang, _context.JobOffer.Where(p => p.ForeignerUserCode == foreignerUserCode)).ToList();
        }

        public JobOfferModel GetById(int jobOfferCode, Languages lang)
        {
            // Null when no offer has that code.
            return Query(lang, _context.JobOffer.Where(p => p.JobOfferCode == jobOfferCode)).FirstOrDefault();
        }

        public List<JobOfferDetailModel> GetDetails(int jobOfferCode)
        {
            // Left join: a detail whose parameter row is missing still comes back, with null
            // parameter names. Rows are kept in JobOfferDetailCode order.
            return (from detail in _context.JobOfferDetail.AsNoTracking()
                    where detail.JobOfferCode == jobOfferCode
                    join parameter in _context.JobOfferParameter on detail.JobOfferParameterCode equals parameter.JobOfferParameterCode into parameters
                    from parameter in parameters.DefaultIfEmpty()
                    orderby detail.JobOfferDetailCode
                    select new JobOfferDetailModel
                    {
                        JobOfferDetailCode = detail.JobOfferDetailCode,
                        JobOfferCode = detail.JobOfferCode,
                        JobOfferParameterCode = detail.JobOfferParameterCode,
                        ParameterType = parameter.ParameterType,
                        ParameterName = parameter.Name,
                        ParameterNameAr = parameter.Arabic_Name,
                        ParameterValue = detail.ParameterValue,
                        ParameterValue2 = detail.ParameterValue2,
                        ParameterValueEn = detail.ParameterValueEn
                    }).ToList();
        }

        public List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode)
        {
            // Delegates to a RecruitJobRepository built on this same context, so both see the same
            // tracked state.
            return new RecruitJobRepository(_context).GetJobOfferParameters(recruitJobCode);
        }

        public string GetJobName(int recruitJobCode, Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            // Null when no RecruitJob has that code.
            return _context.RecruitJob.Where(p => p.RecruitJobCode == recruitJobCode).Select(p => arabic ? p.Arabic_Name : p.Name).FirstOrDefault();
        }

        public int? GetHighestSerialNumber(int foreignerUserCode, int recruitJobCode)
        {
            // The cast to int? lets Max return null for a candidate and job with no offers,
            // instead of failing on an empty set. Offers with serials 1 and 3 give 3.
            return _context.JobOffer.Where(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode)
                .Max(p => (int?)p.SerialNumber);
        }

        public bool SetStatus(int jobOfferCode, byte offerStatus)
        {
            // Find checks the context's tracked entities first, then the database, by primary key.
            // False means there is no such offer; otherwise the next SaveChanges stores the new
            // status.
            var entity = _context.JobOffer.Find(jobOfferCode);
            if (entity == null)
                return false;
            entity.OfferStatus = offerStatus;
            return true;
        }

        private IQueryable<JobOfferModel> Query(Languages lang, IQueryable<JobOffer> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from offer in rows.AsNoTracking()
                   join job in _context.RecruitJob on offer.RecruitJobCode equals job.RecruitJobCode into jobs
                   from job in jobs.DefaultIfEmpty()
                   orderby offer.JobOfferCode descending
                   select new JobOfferModel
                   {
                       JobOfferCode = offer.JobOfferCode,
                       ForeignerUserCode = offer.ForeignerUserCode,
                       RecruitJobCode = offer.RecruitJobCode,
                       RecruitJobName = arabic ? job.Arabic_Name : job.Name,
                       SerialNumber = offer.SerialNumber,
                       OfferStatus = offer.OfferStatus,
                       EmailSubject = offer.EmailSubject,
                       EmailContent = offer.EmailContent,
                       CreatedBy = offer.CreatedBy,
                       CreationDate = offer.CreationDate,
                       CreationDateHijri = offer.CreationDateHijri
                   };
        }
    }
}
