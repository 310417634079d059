/*
 * Input for sending a correspondence to authorities: one entry per authority, the source, the
 * user's authorities and a current location held as a nullable byte, so limited to 0–255.
 */
using Models.Common;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFeatureSendToAuthoritiesSaveModel
    {
        public List<TransactionAuthorityModel> TransactionAuthorities { get; set; }
        public int TransSource { get; set; }
        public byte? CurrentLocationCode { get; set; }
        public List<AuthorityM> UserAuthorities { get; set; }
    }
}
