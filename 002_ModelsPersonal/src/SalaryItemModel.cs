using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class SalaryItemModel
    {
        public decimal? ItemValue { get; set; }
    }
}
