namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A question template of recruitment interviews; its rating answers hang off it.
    /// </summary>
    public partial class Rec_QuestionTemplate
    {
        [Key]
        public int QuestionTemplateCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
