/*
 * Carries what is needed to post a batch of expense dues, listed by code, under one date, branch,
 * journal type and descriptions, with audit data.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.ERP.GL;

public class ExpenseDuesPostingModel
{
    public DateTime PostingDate { get; set; }
    public string? Description { get; set; }
    public string? ArabicDescription { get; set; }
    public int FinancialBranchCode { get; set; }
    public int JournalTypeCode { get; set; }

    public List<int> ExpenseDuesCodes { get; set; }
    public CreateModifyModel Audit { get; set; }
}
