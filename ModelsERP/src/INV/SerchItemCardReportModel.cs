using System;

namespace Models.ERP.INV
{
    /// <summary>
    /// Ranges of the item card report (dates, stores, suppliers, items, transaction types, item
    /// groups) and the report to print.
    /// </summary>
    public class SerchItemCardReportModel
    {
        public DateTime? FromTransactionDate { get; set; }
        public DateTime? ToTransactionDate { get; set; }
        public int? FromTransactionStoreCode { get; set; }
        public int? ToTransactionStoreCode { get; set; }
        public int? FromSupplierCode { get; set; }
        public int? ToSupplierCode { get; set; }
        public int? FromItemCode { get; set; }
        public int? ToItemCode { get; set; }
        public int? FromTransactionTypeCode { get; set; }
        public int? ToTransactionTypeCode { get; set; }
        public int? FromItemGroupCode { get; set; }
        public int? ToItemGroupCode { get; set; }
        public int? SrchReportCode { get; set; }
    }
}
