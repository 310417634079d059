namespace Models.ERP.GL
{
    #region Transactional
    /// <summary>
    /// نموذج جدول الربط بين سندات الصرف (أو القبض) وفواتير المشتريات
    /// يحدد هذا الجدول المبالغ المدفوعة لكل فاتورة شراء
    /// </summary>
    public class CashTransactionPurchasesInvoiceModel
    {

        #region 1 - Scalar Properties

        public int CashTransactionPurchasesInvoiceCode { get; set; }

        public int CashTransactionCode { get; set; }

        public int PurchasesInvoiceCode { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public decimal RemainingAmount { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// Returns null when PurchasesInvoice is not loaded, so callers must load the navigation to
        /// get a date. The format has no culture argument, so the current thread culture's calendar
        /// decides the digits shown.
        /// </summary>
        public string RowDateStr => PurchasesInvoice?.PurchasesInvoiceDate.ToString("yyyy-MM-dd");

        #endregion

        #region 4 - Navigation Properties

        /// <summary>
        /// Navigation for CashTransactionCode; it may be null when only the key is set.
        /// </summary>
        public CashTransactionModel CashTransaction { get; set; }

        public PUR.PurchasesInvoiceModel PurchasesInvoice { get; set; }

        #endregion

    }

    /// <summary>
    /// نموذج جدول الربط بين سندات الصرف (أو القبض) ومرتجعات فواتير المشتريات
    /// يحدد هذا الجدول المبالغ المدفوعة لكل مرتجع فاتورة شراء
    /// </summary>
    public class CashTransactionPurchasesInvoiceReturnModel
    {

        #region 1 - Scalar Properties

        public int CashTransactionPurchasesInvoiceReturnCode { get; set; }

        public int CashTransactionCode { get; set; }

        public int PurchasesInvoiceReturnCode { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public decimal RemainingAmount { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// Returns null when PurchasesInvoiceReturn is not loaded. The current culture's calendar
        /// shapes the text, because no culture is passed.
        /// </summary>
        public string RowDateStr => PurchasesInvoiceReturn?.PurchasesInvoiceReturnDate.ToString("yyyy-MM-dd");

        #endregion

        #region 4 - Navigation Properties

        public CashTransactionModel CashTransaction { get; set; }

        /// <summary>
        /// Navigation for PurchasesInvoiceReturnCode; it may be null when only the key is set.
        /// </summary>
        public PUR.PurchasesInvoiceReturnModel PurchasesInvoiceReturn { get; set; }

        #endregion

    }
    #endregion

}
