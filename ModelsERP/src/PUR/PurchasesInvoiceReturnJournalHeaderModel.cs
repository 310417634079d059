/*
 * Links a purchase invoice return to a general-ledger journal header by their codes and stores the
 * posting date, with optional objects for both the return and the journal.
 */
using Models.ERP.GL;
using System;

namespace Models.ERP.PUR
{
    public class PurchasesInvoiceReturnJournalHeaderModel
    {
        public int? PurchasesInvoiceReturnJournalHeaderCode { get; set; }
        public int PurchasesInvoiceReturnCode { get; set; }
        public int JournalHeaderCode { get; set; }
        public DateTime PostingDate { get; set; }

        #region Navigation Properties
        public PurchasesInvoiceReturnModel PurchasesInvoiceReturn { get; set; }
        public JournalHeaderModel JournalHeader { get; set; }
        #endregion
    }
}
