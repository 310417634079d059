/*
 * Carries everything later requests read about the user, so its lists and objects are only as
 * current as when they were filled. Every list property starts null until assigned, so readers
 * must check before iterating.
 */
using System;
using System.Collections.Generic;
using Models.DALTATOWebClients;

namespace Models.Common
{
    /// <summary>
    /// The signed-in user as the web site keeps it in the session: identity, branch and client,
    /// privileges, menus and the organisation units the user may see.
    /// </summary>
    public class LoggedUser
    {
        public int ACAuthorityCode { get; set; }
        public string Arabic_Name { get; set; }
        public int CEOAuthorityCode { get; set; }
        /// <summary>
        /// Client and SelectedBranch are separate objects from SelectedBranchId; nothing here keeps
        /// the branch object and its id in step.
        /// </summary>
        public ClientModel Client { get; set; }
        public int? DefaultMenuCode { get; set; }
        /// <summary>
        /// Nullable, so code reading the employee code must handle a user without one.
        /// </summary>
        public int? EmployeeCode { get; set; }
        public string EmployeeGuide { get; set; }
        public int GroupCode { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsDALTATO { get; set; }
        public bool IsGeneralPassword { get; set; }
        public bool IsMainLocation { get; set; }
        public bool IsSendMail { get; set; }
        public string Lang { get; set; }
        public byte? LocationCode { get; set; }
        public int MainMenuCode { get; set; }
        public List<SystemMenuModel> MainMenuList { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string RedirectURL { get; set; }
        public bool RememberMe { get; set; }
        public BranchModel SelectedBranch { get; set; }
        public int SelectedBranchId { get; set; }
        public bool Sex { get; set; }
        public string Skin { get; set; }
        public List<SystemMenuModel> SubMenuList { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// UserAuthorities and UserAuthorityLst share a type but are separate lists; filling one
        /// does not fill the other.
        /// </summary>
        public List<AuthorityM> UserAuthorities { get; set; }
        public int UserAuthorityCode { get; set; }
        public List<AuthorityM> UserAuthorityLst { get; set; }
        public int UserCode { get; set; }
        /// <summary>
        /// Departments and divisions are held as single strings, while sections and employees are
        /// held as lists.
        /// </summary>
        public string UserDepartments { get; set; }
        public string UserDivisions { get; set; }
        public List<int> UserEmployees { get; set; }
        /// <summary>
        /// A second employee code list kept apart from UserEmployees; the two are assigned
        /// independently.
        /// </summary>
        public List<int> UserEmployeesFullOption { get; set; }
        public string UserFavoriteMenus { get; set; }
        public string UserImage { get; set; }
        public List<SecurityUserLocationModel> UserLocations { get; set; }
        public string UserName { get; set; }
        public List<int> UserPrivileges { get; set; }
        public List<string> UserSections { get; set; }
    }
}
