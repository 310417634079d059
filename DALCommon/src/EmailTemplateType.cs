namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A kind of e-mail notification a user can subscribe to.
    /// </summary>
    public partial class EmailTemplateType
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EmailTemplateTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
