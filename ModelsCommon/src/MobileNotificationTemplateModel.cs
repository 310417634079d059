using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class MobileNotificationTemplateModel
    {
        public string Arabic_Body { get; set; }
        public string Body { get; set; }
        public string MobileNotificationTemplateCode { get; set; }
    }
}
