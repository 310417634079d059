/*
 * One ConfigParameter row: ConfigKey with its ConfigValue as a string, plus the row's category
 * code, type, display order, names, description and visibility. RequestTypeId is set on the rows
 * of the request-type category.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class ConfigParameterModel : IAuditModel
    {
        public string Arabic_Name { get; set; }
        public int ConfigCategoryCode { get; set; }
        public string ConfigDescription { get; set; }
        public string ConfigKey { get; set; }
        public int ConfigType { get; set; }
        public string ConfigValue { get; set; }
        public bool IsVisible { get; set; }
        public string Name { get; set; }
        public int OrderNo { get; set; }
        public int? RequestTypeId { get; set; }
    }
}
