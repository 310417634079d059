using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// A filter the reports can ask for (Parameter): its names, its kind of value (CategoryType:
    /// 1 yes/no, 2 whole number, 3 decimal, 4 text, 5 date, 6 drop-down, 7 password) and, for a
    /// drop-down, the table its choices come from.
    /// </summary>
    public class ParameterModel : IAuditModel
    {
        public int? ParameterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int CategoryType { get; set; }
        public string LookupTable { get; set; }
    }
}
