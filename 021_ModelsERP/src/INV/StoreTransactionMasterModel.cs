using System;

namespace Models.ERP.INV
{
    /// <summary>
    /// A store transaction (table Inv.StoreTransactionMaster) as the inventory dashboard lists it: its serial, date, document, type, store, supplier and the total of its lines.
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
    }
}
