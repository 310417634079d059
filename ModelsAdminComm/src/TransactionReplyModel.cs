/*
 * Holds one reply to a transaction: its codes, status, comment, attached files and history. It
 * also carries the sender's location and authority details and the audit fields.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionReplyModel
    {
        /// <summary>
        /// Starts as an empty list, so callers can add to it or enumerate it without a null check.
        /// TransactionReplyHistories has no initializer and stays null until assigned.
        /// </summary>
        public List<TransactionFileModel> TransactionReplyFiles { get; set; } = new List<TransactionFileModel>();
        public bool IsMainLocation { get; set; }
        public int LocationCode { get; set; }
        public int MainLocationCode { get; set; }
        public int AuthorityExportCode { get; set; }
        public int UserAuthorityCode { get; set; }
        public bool IsCeoAuthority { get; set; }
        public string NotificationUrl { get; set; }
        public int? TransactionCode { get; set; }
        public int? TransactionReplyCode { get; set; }
        public bool IsUpdateRequest { get; set; }
        /// <summary>
        /// A plain int; nothing in this class limits which values it takes.
        /// </summary>
        public int ReplyStatusCode { get; set; }
        public string Comment { get; set; }
        public int ACAuthorityCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public List<TransactionHistoryModel> TransactionReplyHistories { get; set; }
    }
}
