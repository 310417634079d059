/*
 * Holds one administrative-communication transaction as a set of properties. These cover its
 * codes, dates, subject and body, status, attached files and history, plus display names and
 * location flags.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionModel
    {
        /// <summary>
        /// This list has no initializer, so it stays null until assigned and callers must check it
        /// before enumerating.
        /// </summary>
        public List<TransactionFileModel> TransactionFiles { get; set; }
        public int ACAuthorityCode { get; set; }
        public int TransactionStatusCode { get; set; }
        public int? AuthorityCode { get; set; }
        public int? LocationCode { get; set; }
        /// <summary>
        /// TransactionDate is non-nullable, so it reads DateTime.MinValue when unset. Each Hijri
        /// string beside a date is a separate value, and nothing in this class keeps the two in
        /// step.
        /// </summary>
        public DateTime TransactionDate { get; set; }
        public string TransactionDateHijri { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public string Body { get; set; }
        public string Subject { get; set; }
        public int PriorityDegreeCode { get; set; }
        public int? EmpTransactionCode { get; set; }
        public bool IsExternal { get; set; }
        public string AuthoritySerial { get; set; }
        public int TransactionYear { get; set; }
        public int TransactionSerial { get; set; }
        public int? TransactionCode { get; set; }
        public string NotificationUrl { get; set; }
        public int MainLocationCode { get; set; }
        /// <summary>
        /// Typed byte?, unlike the int? LocationCode, so it holds only null or 0 to 255.
        /// </summary>
        public byte? CurrentUserLocationCode { get; set; }
        public bool IsMainLocation { get; set; }
        public int AuthorityExportCode { get; set; }
        public int UserAuthorityCode { get; set; }
        public bool IsUpdateRequest { get; set; }
        public string TransactionEncode { get; set; }
        public string AuthorityName { get; set; }
        public DateTime ReferralDate { get; set; }
        public string PendingAuthorityName { get; set; }
        public string LocationName { get; set; }
        public string TransactionStatusName { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Also null until assigned, like TransactionFiles.
        /// </summary>
        public List<TransactionHistoryModel> TransactionHistories { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
    }
}
