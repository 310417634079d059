/*
 * Lists one factor type by its FactorTypeCode, Name and Arabic_Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FactorTypeModel
    {
        public int FactorTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
