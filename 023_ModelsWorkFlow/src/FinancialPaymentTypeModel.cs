using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FinancialPaymentTypeModel
    {
        public int FinancialPaymentTypeCode { get; set; }
    }
}
