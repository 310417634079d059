/*
 * A bank account with the payable and receivable accounts it posts to in the chart.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class BanksAccountModel
    {
        public int? BanksAccountCode { get; set; }
        public int? BankCode { get; set; }
        public string AccountNumber { get; set; }
        public int? AccountsChartCodePayable { get; set; }
        public int? AccountsChartCodeReceivable { get; set; }
        /// <summary>
        /// Non-nullable twins of the two chart codes above; nothing here keeps the pairs in step.
        /// </summary>
        public int NotNullAccountsChartCodePayable { get; set; }
        public int NotNullAccountsChartCodeReceivable { get; set; }
    }
}
