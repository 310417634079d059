/*
 * Pairs a nullable SecurityUserCode with a nullable StoreCode in one record.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class StoreUserPrivilegeModel
    {
        public int? SecurityUserCode { get; set; }
        public int? StoreCode { get; set; }
    }
}
