/*
 * The full account record of a user: names, credentials, security group and level, the admin,
 * active and general flags, language and skin choices, the linked employee, favourite menus and
 * locations, and the group and employee names as text. It implements IAuditModel.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class SecurityUserModel : IAuditModel
    {
        /// <summary>
        /// Sits beside SecurityUserLocations, which lists single locations and marks the main one.
        /// </summary>
        public bool AllLocations { get; set; }
        public string AppConnectionString { get; set; }
        public string Arabic_Name { get; set; }
        public int? ClientUserCode { get; set; }
        public int? DefaultBranchId { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, so a user need not be tied to an employee; Employee carries the looked-up
        /// employee when one is loaded.
        /// </summary>
        public int? EmployeeCode { get; set; }
        public EmployeeLookupModel Employee { get; set; }
        /// <summary>
        /// No initializer, unlike the lists in SecurityGroupModel, so this list and
        /// SecurityUserLocations stay null until a caller assigns them.
        /// </summary>
        public List<SecurityUserFavoriteMenuModel> SecurityUserFavoriteMenus { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsEditable { get; set; }
        public bool IsGeneral { get; set; }
        public string IsVerificationLevelAtLogin { get; set; }
        public string Lang { get; set; }
        public string Message { get; set; }
        public string MobileLang { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// A second entry of the password, kept beside Password so that the two can be compared.
        /// </summary>
        public string PasswordConfirm { get; set; }
        public byte RandomPasswordStatus { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        /// <summary>
        /// Not nullable here, unlike SecurityGroupModel.SecurityGroupCode, so an unset value reads
        /// 0.
        /// </summary>
        public int SecurityGroupCode { get; set; }
        public int SecurityLevel { get; set; }
        public int? SecurityUserCode { get; set; }
        public List<SecurityUserLocationModel> SecurityUserLocations { get; set; }
        public bool ShowURLSetup { get; set; }
        public string SignaturePhoto { get; set; }
        public string Skin { get; set; }
        public string UserImage { get; set; }
        public string UserName { get; set; }
        public string SecurityGroupName { get; set; }
        public string EmployeeName { get; set; }
    }
}
