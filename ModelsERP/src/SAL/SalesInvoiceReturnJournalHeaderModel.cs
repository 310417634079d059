/*
 * Links a sales invoice return to a journal header by their codes and records the posting date,
 * with optional navigation references to both.
 */
#region

using System;
using Models.ERP.GL;

#endregion

namespace Models.ERP.SAL;

public class SalesInvoiceReturnJournalHeaderModel
{
    public int? SalesInvoiceReturnJournalHeaderCode { get; set; }
    public int SalesInvoiceReturnCode { get; set; }
    public int JournalHeaderCode { get; set; }
    public DateTime PostingDate { get; set; }

    public SalesInvoiceReturnModel? SalesInvoiceReturn { get; set; }
    public JournalHeaderModel? JournalHeader { get; set; }
}
