namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A module of the application and whether this branch is licensed for it.
    /// </summary>
    [Table("AppModules")]
    public partial class AppModule
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AppModuleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsLicensed { get; set; }
        public string LicenseNumber { get; set; }
    }
}
