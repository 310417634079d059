namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A section whose employees a user may see at a location.
    /// </summary>
    public partial class SecurityUserSection
    {
        public int SecurityUserSectionCode { get; set; }
        public int SecurityUserCode { get; set; }
        public string SectionCode { get; set; }
        public Nullable<byte> LocationCode { get; set; }
        public bool FullOption { get; set; }
    }
}
