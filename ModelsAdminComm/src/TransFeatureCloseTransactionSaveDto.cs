/*
 * Data-only carrier with no logic: a transaction code that may be null, a source number, a
 * comment, and the user's authority code and list.
 */
using Models.Common;
using Models.Base;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFeatureCloseTransactionSaveDto 
    {
        public int? TransactionCode { get; set; }
        public int TransSource { get; set; }

        public string Comment { get; set; }

        #region Authority Control

        public int UserAuthorityCode { get; set; }
        public List<Common.AuthorityM> UserAuthorities { get; set; }

        #endregion
    }
}
