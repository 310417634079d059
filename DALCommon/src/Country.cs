/*
 * A country row, keyed by CountryCode under the naming rule. Cities refer to it through their
 * nullable CountryCode.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A country.
    /// </summary>
    public partial class Country
    {
        public int CountryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
