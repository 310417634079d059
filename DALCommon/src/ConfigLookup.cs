namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A choice offered for a setting whose value comes from a list.
    /// </summary>
    public partial class ConfigLookup
    {
        public int ConfigLookupCode { get; set; }
        public string ConfigKey { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
