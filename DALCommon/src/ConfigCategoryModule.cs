/*
 * Links one settings category to one module; it is keyed by ConfigCategoryModuleCode under the
 * common context's naming rule.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Ties a settings category to a module.
    /// </summary>
    public partial class ConfigCategoryModule
    {
        public int ConfigCategoryModuleCode { get; set; }
        public int ConfigCategoryCode { get; set; }
        public int AppModuleCode { get; set; }

        /// <summary>
        /// EF pairs this with AppModuleCode by name. That int is not nullable, so every row needs a
        /// module.
        /// </summary>
        public virtual AppModule AppModule { get; set; }
    }
}
