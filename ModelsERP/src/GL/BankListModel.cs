/*
 * A bank's row for lists: its code, serial and names, without its accounts or audit data.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class BankListModel
    {
        public int? BankCode { get; set; }
        public string Serial { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
