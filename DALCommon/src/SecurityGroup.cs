/*
 * Security group record: names, editable and default flags, optional password policy and employee
 * rule filter codes, and a news display flag. Each SecurityUser carries a SecurityGroupCode, and
 * the group's privileges, report access, general types, levels and AC_ settings are held as link
 * rows in its collections. PasswordPolicyCode sits beside the PasswordPolicy reference.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    
    public partial class SecurityGroup
    {
        /// <summary>
        /// Each of the eight collections starts as an empty HashSet, so links can be added to a new
        /// group without a null check.
        /// </summary>
        public SecurityGroup()
        {
            this.SecurityGroupDetails = new HashSet<SecurityGroupDetail>();
            this.SecurityUsers = new HashSet<SecurityUser>();
            this.AC_SecurityGroupExportAuthority = new HashSet<AC_SecurityGroupExportAuthority>();
            this.AC_SecurityGroupLevel = new HashSet<AC_SecurityGroupLevel>();
            this.AC_SecurityGroupTransType = new HashSet<AC_SecurityGroupTransType>();
            this.SecurityGroupGeneralTypes = new HashSet<SecurityGroupGeneralType>();
            this.SecurityGrouplevels = new HashSet<SecurityGrouplevel>();
            this.ReportSecurityGroups = new HashSet<ReportSecurityGroup>();
        }
    
        public int SecurityGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsEditable { get; set; }
        public bool IsDefault { get; set; }
        public Nullable<int> PasswordPolicyCode { get; set; }
        public Nullable<int> EmployeeRuleFilterId { get; set; }
        public bool ShowDALTATONews { get; set; }
    
        /// <summary>
        /// SecurityGroupDetails holds this group's privilege rows, each pointing at a
        /// SecurityPrivilege.
        /// </summary>
        public virtual ICollection<SecurityGroupDetail> SecurityGroupDetails { get; set; }
        public virtual ICollection<SecurityUser> SecurityUsers { get; set; }
        public virtual ICollection<AC_SecurityGroupExportAuthority> AC_SecurityGroupExportAuthority { get; set; }
        public virtual ICollection<AC_SecurityGroupLevel> AC_SecurityGroupLevel { get; set; }
        public virtual ICollection<AC_SecurityGroupTransType> AC_SecurityGroupTransType { get; set; }
        public virtual PasswordPolicy PasswordPolicy { get; set; }
        public virtual ICollection<SecurityGroupGeneralType> SecurityGroupGeneralTypes { get; set; }
        public virtual ICollection<SecurityGrouplevel> SecurityGrouplevels { get; set; }
        public virtual ICollection<ReportSecurityGroup> ReportSecurityGroups { get; set; }
    }
}
