/*
 * Records whether a user (SecurityUserCode) has IsSelected set for one email template type.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserEmailNotificationModel
    {
        public int EmailTemplateTypeCode { get; set; }
        public bool IsSelected { get; set; }
        public int SecurityUserCode { get; set; }
    }
}
