namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A program, college or department of the academic mapping that sections are tied to.
    /// </summary>
    public partial class MappingResource
    {
        public int MappingResourceCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
