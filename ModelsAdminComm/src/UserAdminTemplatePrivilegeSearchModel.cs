/*
 * Carries a group and an optional user together with their email template privilege list.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class UserAdminTemplatePrivilegeSearchModel
    {
        public int GroupId { get; set; }
        public int? UserId { get; set; }
        public List<SecurityUserTemplateModel> UserEmailTemplateLst { get; set; }
    }
}
