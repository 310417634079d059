/*
 * Criteria for searching authorities for a correspondence: location, serial and name filters, a
 * mode value, the user's own authorities and an optional correspondence code.
 */
using Models.Common;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFeatureAuthoritySearchModel
    {
        public int LocationCode { get; set; }
        public string AuthoritySerial { get; set; }
        public string AuthorityName { get; set; }
        public int AcMode { get; set; }
        public List<AuthorityM> MyAuthorities { get; set; }
        public int? TransactionCode { get; set; }
    }
}
