/*
 * Links a purchase invoice to a general-ledger journal header by their codes and stores the
 * posting date, with optional objects for both records.
 */
using Models.ERP.GL;
using System;

namespace Models.ERP.PUR
{
    public class PurchasesInvoiceJournalHeaderModel
    {
        public int? PurchasesInvoiceJournalHeaderCode { get; set; }
        public int PurchasesInvoiceCode { get; set; }
        public int JournalHeaderCode { get; set; }
        public DateTime PostingDate { get; set; }

        #region Navigation Properties
        public PurchasesInvoiceModel PurchasesInvoice { get; set; }
        public JournalHeaderModel JournalHeader { get; set; }
        #endregion
    }
}
