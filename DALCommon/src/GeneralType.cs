/*
 * A staff category look-up. Its byte key limits codes to 0 through 255, the same type
 * SecUserGeneralType uses.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A general employee type (staff category).
    /// </summary>
    public partial class GeneralType
    {
        public byte GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
