/*
 * Two permission flags, CanEdit and ViewPrice, both false by default.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class TransactionTypeUserPrivilegeModel
    {
        public bool CanEdit { get; set; }
        public bool ViewPrice { get; set; }
    }
}
