/*
 * Carries a group and an optional user, with their export authority, level and transaction type
 * privilege lists, all within one location.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class UserAdminCommPrivilegeSearchModel
    {
        public int GroupId { get; set; }
        public int? UserId { get; set; }
        public List<SecurityUserExportAuthorityModel> UserExportAuthorityLst { get; set; }
        public List<SecurityUserLevelModel> UserLevelLst { get; set; }
        public List<SecurityUserTransTypeModel> UserTransTypeLst { get; set; }
        public int LocationCode { get; set; }
    }
}
