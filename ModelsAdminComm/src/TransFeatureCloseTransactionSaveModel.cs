/*
 * Input for closing a correspondence: the comment, its source, the optional correspondence code,
 * and the closing user's authority code and authority list.
 */
using Models.Common;
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFeatureCloseTransactionSaveModel
    {
        public string Comment { get; set; }
        public int TransSource { get; set; }
        public int? TransactionCode { get; set; }
        public int UserAuthorityCode { get; set; }
        public List<AuthorityM> UserAuthorities { get; set; }
    }
}
