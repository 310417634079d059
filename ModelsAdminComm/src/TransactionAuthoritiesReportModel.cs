/*
 * One authority's row in a report over a date range: counts of correspondences and export
 * correspondences, how many of each are finished, and a percentage kept as a decimal.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionAuthoritiesReportModel
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public int TransactionsFinishedCount { get; set; }
        public int TransactionsExportFinishedCount { get; set; }
        public int TransactionsCount { get; set; }
        public int TransactionsExportCount { get; set; }
        public decimal TransactionsPercentage { get; set; }
        public string AuthorityName { get; set; }
    }
}
