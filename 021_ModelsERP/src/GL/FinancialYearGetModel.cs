/*
 * Carries only create and modify audit data.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class FinancialYearGetModel
    {
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
