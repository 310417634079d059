namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A company regulation document, with the user who published it.
    /// </summary>
    public partial class CompanyRegulation
    {
        [Key]
        public int CompanyRegulationCode { get; set; }
        public int SecurityUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
