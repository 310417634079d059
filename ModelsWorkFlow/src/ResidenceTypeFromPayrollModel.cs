/*
 * A residence type code with its name and its Arabic name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ResidenceTypeFromPayrollModel
    {
        public int ResidenceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
