/*
 * An e-mail template with its subject, body and message text, tied to a module, request type,
 * template type and optional job type. IsDefault marks a default template, and SubjectAppendCode
 * is an optional byte code.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class EmailTemplateModel : IAuditModel
    {
        public int AppModuleCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Body { get; set; }
        public int? EmailTemplateCode { get; set; }
        /// <summary>
        /// The nested template type is held apart from EmailTemplateTypeCode; setting one does not
        /// change the other, so callers must keep both in step.
        /// </summary>
        public EmailTemplateTypeModel EmailTemplateType { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public bool IsDefault { get; set; }
        public int? JobTypeCode { get; set; }
        public string MessageTemplate { get; set; }
        public string Name { get; set; }
        public int RequestTypeCode { get; set; }
        public string Subject { get; set; }
        public byte? SubjectAppendCode { get; set; }
    }
}
