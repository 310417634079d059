/*
 * A mobile notification template with English and Arabic bodies, its type as both a code and a
 * name, and an optional request type.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class MobileNotificationTemplateModel : IAuditModel
    {
        public string Arabic_Body { get; set; }
        public string Body { get; set; }
        public int? MobileNotificationTemplateCode { get; set; }
        public int MobileNotificationTypeCode { get; set; }
        /// <summary>
        /// The type's name is stored beside MobileNotificationTypeCode, and nothing here keeps the
        /// two matched.
        /// </summary>
        public string MobileNotificationType { get; set; }
        public int? RequestTypeCode { get; set; }
    }
}
