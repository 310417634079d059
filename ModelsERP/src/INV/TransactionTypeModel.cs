/*
 * A store transaction type: names, a nullable code, a Color, flags for repeating an item card and
 * showing the price, and Audit data.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class TransactionTypeModel
    {
        public int? TransactionTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool IsAllowToRepeatItemCard { get; set; }
        /// <summary>
        /// This is a byte, while StoreTransactionMasterModel.IndicatorType is an int, so copying
        /// that int into this field needs an explicit cast.
        /// </summary>
        public byte IndicatorType { get; set; }
        public string Color { get; set; }
        public bool ShownPrice { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
