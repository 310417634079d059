using System;
using System.Collections.Generic;

namespace Models.Payroll
{
    /// <summary>
    /// A general type of employee (table GeneralType).
    /// </summary>
    public class GeneralTypeModel
    {
        public int? GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
