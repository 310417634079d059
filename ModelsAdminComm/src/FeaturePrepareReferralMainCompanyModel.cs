/*
 * Data to prepare a referral: an authority code, the location's authorities and the user's
 * authorities.
 */
using System.Collections.Generic;
using Models.Common;

namespace Models.AdminComm
{
    public class FeaturePrepareReferralMainCompanyModel
    {
        public int AuthorityCode { get; set; }
        public List<AuthorityModel> LocationAuthorityList { get; set; }
        public List<AuthorityM> UserAuthorities { get; set; }
    }
}
