namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A category of settings, shown when one of its modules is licensed.
    /// </summary>
    public partial class ConfigCategory
    {
        public ConfigCategory()
        {
            this.ConfigCategoryModules = new HashSet<ConfigCategoryModule>();
        }

        public int ConfigCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }

        public virtual ICollection<ConfigCategoryModule> ConfigCategoryModules { get; set; }
    }
}
