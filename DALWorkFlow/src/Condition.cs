/*
 * Holds one condition: its code, the code of its category, and Arabic and English names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Condition
    {
        public string Arabic_Name { get; set; }
        public int ConditioncategoryCode { get; set; }
        public int ConditionCode { get; set; }
        public string Name { get; set; }
    }
}
