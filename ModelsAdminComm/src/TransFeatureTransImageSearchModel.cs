/*
 * Criteria for finding a correspondence image by correspondence code, authority code and a list of
 * nullable byte location codes.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFeatureTransImageSearchModel
    {
        public int? TransactionCode { get; set; }
        public int? AuthorityCode { get; set; }
        public List<byte?> ListLocationCode { get; set; }
    }
}
