namespace Models.ERP.GL
{
    #region Transactional
    /// <summary>
    /// نموذج جدول الربط بين سندات الصرف (أو القبض) وفواتير المبيعات
    /// يحدد هذا الجدول المبالغ المدفوعة لكل فاتورة مبيعات
    /// </summary>
    public class CashTransactionSalesInvoiceModel
    {

        #region 1 - Scalar Properties

        public int CashTransactionSalesInvoiceCode { get; set; }

        public int CashTransactionCode { get; set; }

        public int SalesInvoiceCode { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public decimal RemainingAmount { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// Returns null when SalesInvoice is not loaded, so callers must load the navigation to get
        /// a date. The format has no culture argument, so the current thread culture's calendar
        /// decides the digits shown.
        /// </summary>
        public string RowDateStr => SalesInvoice?.SalesInvoiceDate.ToString("yyyy-MM-dd");

        #endregion

        #region 4 - Navigation Properties

        public CashTransactionModel CashTransaction { get; set; }

        /// <summary>
        /// Navigation for SalesInvoiceCode; it may be null when only the key is set.
        /// </summary>
        public SAL.SalesInvoiceModel SalesInvoice { get; set; }

        #endregion

    }

    /// <summary>
    /// نموذج جدول الربط بين سندات الصرف (أو القبض) ومرتجعات فواتير المبيعات
    /// يحدد هذا الجدول المبالغ المدفوعة لكل مرتجع فاتورة مبيعات
    /// </summary>
    public class CashTransactionSalesInvoiceReturnModel
    {

        #region 1 - Scalar Properties

        public int CashTransactionSalesInvoiceReturnCode { get; set; }

        public int CashTransactionCode { get; set; }

        public int SalesInvoiceReturnCode { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public decimal RemainingAmount { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// Returns null when SalesInvoiceReturn is not loaded. The current culture's calendar
        /// shapes the text, because no culture is passed.
        /// </summary>
        public string RowDateStr => SalesInvoiceReturn?.SalesInvoiceReturnDate.ToString("yyyy-MM-dd");

        #endregion

        #region 4 - Navigation Properties

        public CashTransactionModel CashTransaction { get; set; }

        public SAL.SalesInvoiceReturnModel SalesInvoiceReturn { get; set; }

        #endregion

    }
    #endregion

}
