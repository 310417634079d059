/*
 * Holds a nullable TransactionStatusBy code and a TransactionStatusDate, both null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class StoreTransactionSignatureModel
    {
        public int? TransactionStatusBy { get; set; }
        public DateTime? TransactionStatusDate { get; set; }
    }
}
