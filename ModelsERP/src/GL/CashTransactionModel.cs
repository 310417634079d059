/*
 * A cash transaction: its date, type, serial and display strings, the people involved, its
 * attachments, its financial year and the journal header it is linked to.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class CashTransactionModel
    {
        public List<AttachmentRowDto> AttachmentRows { get; set; }
        /// <summary>
        /// Typed dynamic, so its runtime type is whatever the caller assigns, and member access on
        /// it is checked only at run time.
        /// </summary>
        public dynamic CashTransactionCode { get; set; }
        public DateTime CashTransactionDate { get; set; }
        public List<Models.ERP.Common.PersonModel> CashTransactionPersons { get; set; }
        public int CashTransactionSerial { get; set; }
        public string CashTransactionSerialGridStr { get; set; }
        public string CashTransactionSerialStr { get; set; }
        public int CashTransactionTypeCode { get; set; }
        public FinancialYearModel FinancialYear { get; set; }
        public int? JournalHeaderCode { get; set; }
        public int? YearMonth { get; set; }
    }
}
