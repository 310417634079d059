/*
 * A category of configuration parameters, with its code and English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ConfigCategoryModel
    {
        public string Arabic_Name { get; set; }
        public int ConfigCategoryCode { get; set; }
        public string Name { get; set; }
    }
}
