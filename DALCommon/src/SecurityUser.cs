/*
 * Application user record: login name and password string, active and admin flags, language and
 * skin settings for web and mobile, contact details, an optional linked employee, and per-user
 * access settings. SecurityGroupCode is a non-nullable int, so each user carries exactly one group
 * key, while EmployeeCode, UserTypeCode and DefaultMenuCode are optional codes that sit beside the
 * Employee, UserType and SystemMenu references. The many collections hold the rows that extend a
 * user's access and activity, among them privilege details, sections, locations, branches,
 * employees, authorities, report access, notifications, audits and login logs.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    
    public partial class SecurityUser
    {
        /// <summary>
        /// All twenty-six collections start as empty HashSets, so a new user can take links without
        /// null checks; a new collection property needs its own line here, or it starts null.
        /// </summary>
        public SecurityUser()
        {
            this.SecurityUserDetails = new HashSet<SecurityUserDetail>();
            this.SecurityLoginLogs = new HashSet<SecurityLoginLog>();
            this.ConfigParameters = new HashSet<ConfigParameter>();
            this.SecurityUserSections = new HashSet<SecurityUserSection>();
            this.AC_SecurityUserExportAuthority = new HashSet<AC_SecurityUserExportAuthority>();
            this.AC_SecurityUserLevel = new HashSet<AC_SecurityUserLevel>();
            this.AC_SecurityUserTransType = new HashSet<AC_SecurityUserTransType>();
            this.SecurityUserLocations = new HashSet<SecurityUserLocation>();
            this.AuditActions = new HashSet<AuditAction>();
            this.AuditData = new HashSet<AuditData>();
            this.Notifications = new HashSet<Notification>();
            this.NotificationUsers = new HashSet<NotificationUser>();
            this.VotingCandidates = new HashSet<VotingCandidate>();
            this.SecurityUserFavoriteMenus = new HashSet<SecurityUserFavoriteMenu>();
            this.SecurityUserEmployees = new HashSet<SecurityUserEmployee>();
            this.CompanyRegulations = new HashSet<CompanyRegulation>();
            this.SecurityUserBranches = new HashSet<SecurityUserBranch>();
            this.SecurityUserEmailNotification = new HashSet<SecurityUserEmailNotification>();
            this.AC_AuthorityDelegation = new HashSet<AC_AuthorityDelegation>();
            this.AC_AuthorityDelegation1 = new HashSet<AC_AuthorityDelegation>();
            this.AC_SecurityUserTemplate = new HashSet<AC_SecurityUserTemplate>();
            this.SecUserGeneralTypes = new HashSet<SecUserGeneralType>();
            this.SecurityUserAuthorities = new HashSet<SecurityUserAuthority>();
            this.PaySlipPrivileges = new HashSet<PaySlipPrivilege>();
            this.UsersTermsAndConditions = new HashSet<UsersTermsAndCondition>();
            this.ReportSecurityUsers = new HashSet<ReportSecurityUser>();
        }
    
        public int SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdmin { get; set; }
        /// <summary>
        /// Lang and MobileLang, like Skin and MobileSkin, are separate strings, so web and mobile
        /// settings can differ.
        /// </summary>
        public string Lang { get; set; }
        public string Skin { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Required group key behind the SecurityGroup reference; the group's privileges reach the
        /// user through that group.
        /// </summary>
        public int SecurityGroupCode { get; set; }
        public bool IsEditable { get; set; }
        public string Email { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public string UserImage { get; set; }
        /// <summary>
        /// Nullable, so a user need not be linked to an employee; code reading Employee has to
        /// handle null.
        /// </summary>
        public Nullable<int> EmployeeCode { get; set; }
        public Nullable<int> UserTypeCode { get; set; }
        public Nullable<int> DefaultMenuCode { get; set; }
        public Nullable<int> MaxStorageSize { get; set; }
        /// <summary>
        /// SecurityLevel is a required int, unlike the nullable codes around it, so a newly built
        /// user object starts at 0.
        /// </summary>
        public int SecurityLevel { get; set; }
        public string SignaturePhoto { get; set; }
        /// <summary>
        /// A plain bool, so a freshly built object starts false unless it is set.
        /// </summary>
        public bool IsFirstLogin { get; set; }
        public bool IsHr { get; set; }
        public string MobileLang { get; set; }
        public bool RecieveWhatsAppNotifications { get; set; }
        public string Mobile { get; set; }
        public bool RecruitResponsibleInterview { get; set; }
        /// <summary>
        /// ClientUserCode is optional and has no navigation property in this class.
        /// </summary>
        public Nullable<int> ClientUserCode { get; set; }
        public bool IsGeneral { get; set; }
        public bool AttendanceByProject { get; set; }
        public bool AttendByMobile { get; set; }
        public string MobileSkin { get; set; }
        /// <summary>
        /// A byte, so values range from 0 to 255; a new object starts at 0.
        /// </summary>
        public byte RandomPasswordStatus { get; set; }
        /// <summary>
        /// A plain bool stored next to the SecurityUserLocations list; nothing in this class keeps
        /// the two consistent.
        /// </summary>
        public bool AllLocations { get; set; }
    
        /// <summary>
        /// SecurityUserDetails holds per-user privilege rows, the counterpart of
        /// SecurityGroup.SecurityGroupDetails for groups.
        /// </summary>
        public virtual ICollection<SecurityUserDetail> SecurityUserDetails { get; set; }
        public virtual ICollection<SecurityLoginLog> SecurityLoginLogs { get; set; }
        public virtual SecurityGroup SecurityGroup { get; set; }
        public virtual ICollection<ConfigParameter> ConfigParameters { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual UserType UserType { get; set; }
        public virtual ICollection<SecurityUserSection> SecurityUserSections { get; set; }
        public virtual ICollection<AC_SecurityUserExportAuthority> AC_SecurityUserExportAuthority { get; set; }
        public virtual ICollection<AC_SecurityUserLevel> AC_SecurityUserLevel { get; set; }
        public virtual ICollection<AC_SecurityUserTransType> AC_SecurityUserTransType { get; set; }
        public virtual ICollection<SecurityUserLocation> SecurityUserLocations { get; set; }
        public virtual ICollection<AuditAction> AuditActions { get; set; }
        public virtual ICollection<AuditData> AuditData { get; set; }
        public virtual SystemMenu SystemMenu { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
        public virtual ICollection<NotificationUser> NotificationUsers { get; set; }
        public virtual ICollection<VotingCandidate> VotingCandidates { get; set; }
        public virtual ICollection<SecurityUserFavoriteMenu> SecurityUserFavoriteMenus { get; set; }
        public virtual ICollection<SecurityUserEmployee> SecurityUserEmployees { get; set; }
        public virtual ICollection<CompanyRegulation> CompanyRegulations { get; set; }
        public virtual ICollection<SecurityUserBranch> SecurityUserBranches { get; set; }
        public virtual ICollection<SecurityUserEmailNotification> SecurityUserEmailNotification { get; set; }
        /// <summary>
        /// Two collections of the same AC_AuthorityDelegation type, told apart only by the 1
        /// suffix, so check which key each one follows before using it.
        /// </summary>
        public virtual ICollection<AC_AuthorityDelegation> AC_AuthorityDelegation { get; set; }
        public virtual ICollection<AC_AuthorityDelegation> AC_AuthorityDelegation1 { get; set; }
        public virtual ICollection<AC_SecurityUserTemplate> AC_SecurityUserTemplate { get; set; }
        public virtual ICollection<SecUserGeneralType> SecUserGeneralTypes { get; set; }
        public virtual ICollection<SecurityUserAuthority> SecurityUserAuthorities { get; set; }
        public virtual ICollection<PaySlipPrivilege> PaySlipPrivileges { get; set; }
        public virtual ICollection<UsersTermsAndCondition> UsersTermsAndConditions { get; set; }
        public virtual ICollection<ReportSecurityUser> ReportSecurityUsers { get; set; }
    }
}
