/*
 * One configuration setting: a text key and its text value, within a category code such as those
 * of ConfigCategories.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class ConfigParameter
    {
        public int ConfigCategoryCode { get; set; }
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }
}
