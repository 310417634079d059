/*
 * Links a sales invoice to a journal header by their codes and records the posting date, with
 * optional navigation references to both.
 */
#region

using System;
using Models.ERP.GL;

#endregion

namespace Models.ERP.SAL;

public class SalesInvoiceJournalHeaderModel
{
    public int? SalesInvoiceJournalHeaderCode { get; set; }
    public int SalesInvoiceCode { get; set; }
    public int JournalHeaderCode { get; set; }
    public DateTime PostingDate { get; set; }

    public SalesInvoiceModel? SalesInvoice { get; set; }
    public JournalHeaderModel? JournalHeader { get; set; }
}
