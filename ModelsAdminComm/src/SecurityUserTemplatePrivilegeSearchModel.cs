/*
 * Search criteria for user template privileges: a list of group ids plus email template type,
 * transaction template and location codes.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class SecurityUserTemplatePrivilegeSearchModel
    {
        public List<int> GroupIdz { get; set; }
        public int EmailTemplateTypeCode { get; set; }
        public int TransactionTemplateCode { get; set; }
        public int LocationCode { get; set; }
    }
}
