/*
 * Carries a user's or group's level, transaction-type and export-authority privilege lists,
 * together with a location code.
 */
using Models.AdminComm;

using System.Collections.Generic;

namespace ERPWeb.Helper
{
    public class UserAdminCommPrivilegeParameters
    {
        public List<SecurityUserLevelModel> LstUserLevel { get; set; }
        public List<SecurityUserTransTypeModel> LstUserTransType { get; set; }
        public List<SecurityUserExportAuthorityModel> LstUserExportAuthority { get; set; }
        public int LocationCode { get; set; }

        public int groupId { get; set; }
        /// <summary>
        /// This is nullable, so a request can leave the user unset and give only the group.
        /// </summary>
        public int? userId { get; set; }
    }
}
