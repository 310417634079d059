/*
 * Criteria for preparing an email on a correspondence: its code and source, the location, the
 * authority code, the user's authorities and a mode value.
 */
using Models.Common;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFeatureSendEmailSearch
    {
        public int? TransactionCode { get; set; }
        public int TransSource { get; set; }
        public int LocationCode { get; set; }
        public int ACAuthorityCode { get; set; }
        public List<AuthorityM> UserAuthorities { get; set; }
        public int ACMode { get; set; }
    }
}
