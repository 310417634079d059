/*
 * A city row; CommonEntities makes CityCode its key because the name is the class name plus
 * "Code".
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A city of a country.
    /// </summary>
    public partial class City
    {
        public int CityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<int> CountryCode { get; set; }

        /// <summary>
        /// EF pairs this with CountryCode by name. A null code leaves the city without a country.
        /// </summary>
        public virtual Country Country { get; set; }
    }
}
