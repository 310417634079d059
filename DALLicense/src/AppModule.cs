using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.License
{
    /// <summary>
    /// A module of the application that a customer or a branch can be licensed for.
    /// </summary>
    public class AppModule
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AppModuleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
