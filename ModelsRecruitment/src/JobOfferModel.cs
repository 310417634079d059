/*
 * Bundles an offer's identity, the candidate and job it targets, its status, the mail subject and
 * body sent to the candidate, and who created it, with the date in both Gregorian and Hijri form.
 */
using System;
using System.Collections.Generic;

namespace Models.Recruitment
{
    /// <summary>
    /// An offer made to a candidate for a published job, with its parameter values (JobOfferDetails).
    /// </summary>
    public class JobOfferModel
    {
        public int? JobOfferCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int RecruitJobCode { get; set; }
        public string RecruitJobName { get; set; }
        public int SerialNumber { get; set; }
        /// <summary>
        /// Byte form of RecruitmentOfferState, so 1 is CandidateOffer, 2 OfferClosed and 3
        /// Rejected; compare it through a cast.
        /// </summary>
        public byte OfferStatus { get; set; }
        public string EmailSubject { get; set; }
        public string EmailContent { get; set; }
        public string CandidateName { get; set; }
        public string CandidateEmail { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        /// <summary>
        /// Each detail points back through JobOfferCode and holds the value of one offer parameter.
        /// </summary>
        public List<JobOfferDetailModel> JobOfferDetails { get; set; }
    }
}
