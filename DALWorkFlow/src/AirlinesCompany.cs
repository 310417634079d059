/*
 * Holds one airline company: its code with an Arabic and an English name.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class AirlinesCompany
    {
        public int AirlinesCompanyCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
