using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// The template a job level uses for an e-mail type (EmailTemplateLevel).
    /// </summary>
    public class EmailTemplateLevelModel : IAuditModel
    {
        public int EmailTemplateLevelCode { get; set; }
        public int EmailTemplateCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public string EmailTemplateTypeName { get; set; }
        public byte? LevelCode { get; set; }
    }
}
