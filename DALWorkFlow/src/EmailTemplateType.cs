/*
 * Pairs an email template type code with an application module code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class EmailTemplateType
    {
        public int AppModuleCode { get; set; }
        public int EmailTemplateTypeCode { get; set; }
    }
}
