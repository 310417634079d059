/*
 * A contract kind with a nullable code, a byte serial and English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class ContractModel
    {
        public int? ContractCode { get; set; }
        public byte Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
