/*
 * Holds one setting per row under a text key. [Key] is needed because no ConfigParameterCode
 * exists for the context's naming rule.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A setting of the branch, keyed by ConfigKey; ConfigValue holds its value as text.
    /// </summary>
    public partial class ConfigParameter
    {
        [Key]
        public string ConfigKey { get; set; }
        /// <summary>
        /// The value is text whatever the setting's ConfigType, so readers convert it themselves.
        /// </summary>
        public string ConfigValue { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ConfigDescription { get; set; }
        public int ConfigCategoryCode { get; set; }
        public int ConfigType { get; set; }
        public bool IsVisible { get; set; }
        public int OrderNo { get; set; }
        public Nullable<int> RequestTypeId { get; set; }
        /// <summary>
        /// CommonEntities links this to SecurityUser.ConfigParameters; it is null when no modifying
        /// user is recorded.
        /// </summary>
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<DateTime> ModificationDate { get; set; }
    }
}
