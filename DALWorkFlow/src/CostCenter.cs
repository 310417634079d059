/*
 * Holds one cost center: its CostCenter1 text, Arabic and English names and an optional manager
 * code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class CostCenter
    {
        public string CostCenter1 { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<int> ManagerCode { get; set; }
        public string Name { get; set; }
    }
}
