/*
 * A level of the accounts chart with a flag for whether it may be edited. Audit starts null.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class AccountsChartLevelModel
    {
        public int? AccountsChartLevelCode { get; set; }
        public bool IsEditable { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
