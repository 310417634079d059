using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    /// <summary>
    /// A store transaction (table Inv.StoreTransactionMaster) with its lines, as the inventory dashboard lists it and its form edits it.
    /// </summary>
    public class StoreTransactionMasterModel
    {
        public int? StoreTransactionMasterCode { get; set; }
        public int StoreTransactionMasterSerial { get; set; }
        public DateTime TransactionDate { get; set; }
        public string AccountCode { get; set; }
        public string DocumentNo { get; set; }
        public string TransactionTypeName { get; set; }
        public string StoreName { get; set; }
        public string SupplierName { get; set; }
        public decimal TotalPrice { get; set; }
        public int TransactionTypeCode { get; set; }
        public TransactionTypeModel TransactionType { get; set; }
        public int? TransactionStoreCode { get; set; }
        public int? TransactionToStoreCode { get; set; }
        public List<StoreTransactionDetailModel> StoreTransactionDetails { get; set; } = new List<StoreTransactionDetailModel>();
        public int? PurchasesOrderCode { get; set; }
        public int? PurchasesInvoiceCode { get; set; }
        public int? SalesOrderCode { get; set; }
        public int? SalesInvoiceCode { get; set; }

        // Set by the form: how the transaction was opened and where it goes after saving.
        public int IndicatorType { get; set; }
        public int SaveMode { get; set; }
        public int BackMode { get; set; }
        public string EncryptId { get; set; }
        public bool IsPurchasesOrder { get; set; }
        public bool IsPurchasesInvoice { get; set; }
        public bool IsSalesOrder { get; set; }
        public bool IsSalesInvoice { get; set; }
        public bool IsDirect { get; set; }

        // The state of the transaction as its receiver set it (0 pending, 1 accepted), with the receiver's comment.
        public byte TransactionStatus { get; set; }
        public string TransactionStatusComment { get; set; }
        public bool IsSelected { get; set; }

        // The workflow store request and signature step the transaction is opened from.
        public int MasterRequestSignatureCode { get; set; }
        public int? MasterRequestCode { get; set; }
    }
}
