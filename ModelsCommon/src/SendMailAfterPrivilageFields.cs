/*
 * Names put into a mail when privileges change: who changed them and which user or group, in plain
 * and Ar-suffixed forms.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SendMailAfterPrivilageFields
    {
        public string ChangePrivilageByName { get; set; }
        public string ChangePrivilageByNameAr { get; set; }
        public string UserOrGroupName { get; set; }
        public string UserOrGroupNameAr { get; set; }
    }
}
