/*
 * Data for preparing a referral reply: two flags on whether the correspondence is pending on one
 * authority and may be referred, the reply itself, and two authority lists.
 */
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFlowPrepareReferralReplyModel
    {
        public bool IsPendingOnOneAuthority { get; set; }
        public bool CanReferralFromAC { get; set; }
        public TransactionReplyModel TransactionReplyDto { get; set; }
        public List<AuthorityModel> Authorities { get; set; }
        public List<AuthorityModel> ReplyAuthorities { get; set; }
    }
}
