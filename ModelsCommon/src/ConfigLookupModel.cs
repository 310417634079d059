/*
 * A lookup value for configuration, with its code and English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ConfigLookupModel
    {
        public string Arabic_Name { get; set; }
        public int ConfigLookupCode { get; set; }
        public string Name { get; set; }
    }
}
