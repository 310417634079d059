/*
 * A financial year as it is read back, with audit data created with each instance.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class FinancialYearGetModel : FinancialYearModel
    {
        public global::Models.Base.CreateModifyModel Audit { get; set; } = new global::Models.Base.CreateModifyModel();
    }
}
