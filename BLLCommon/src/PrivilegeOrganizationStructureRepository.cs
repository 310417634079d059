using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;
using Models.Personal;

namespace BLL.Common
{
    /// <summary>
    /// The employees a user sees when privileges follow the organization structure: those under the
    /// user's employee, less the ones excluded for the user and with the ones added from outside the
    /// structure (table SecurityUserEmployeeOrganization).
    /// </summary>
    public class PrivilegeOrganizationStructureRepository : BaseRepository
    {
        public PrivilegeOrganizationStructureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The active employees of the search's locations whose code or name contains its text, each
        /// marked IsSelected when the user (search.UserId) sees it: under the user's employee
        /// (search.UserEmployees) and not excluded, or added from outside.
        /// </summary>
        public List<EmployeeModel> GetUserEmployeeOrganization(PrivilegeOrganizationSearch search)
        {
            if (search.UserLocations == null || search.UserLocations.Count == 0)
            {
                return new List<EmployeeModel>();
            }

            List<UserEmployeeOrganizationModel> organization = GetUserEmployeeOrganizationByUserCode(search.UserId.GetValueOrDefault());
            List<int> inOrganization = search.UserEmployees ?? new List<int>();
            string text = (search.search ?? string.Empty).Trim();

            List<EmployeeModel> employees = DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                    "SELECT e.[EmployeeCode], e.[Name], e.[Arabic_Name], e.[SectionCode], e.[LocationCode], s.[Name] AS [SectionName], s.[Arabic_Name] AS [SectionNameAr] " +
                    "FROM [dbo].[Employees] e LEFT JOIN [dbo].[Sections] s ON s.[SectionCode] = e.[SectionCode] " +
                    "WHERE (e.[Active] IS NULL OR e.[Active] = 1) AND e.[LocationCode] IN @LocationCodes " +
                    "AND (@Search = '' OR CAST(e.[EmployeeCode] AS varchar(20)) = @Search OR e.[Name] LIKE @Like OR e.[Arabic_Name] LIKE @Like) " +
                    "ORDER BY e.[EmployeeCode]",
                    new Dictionary<string, object>
                    {
                        { "LocationCodes", search.UserLocations.Select(p => (int)p).ToList() },
                        { "Search", text },
                        { "Like", "%" + text + "%" }
                    }).ToList();

            employees.ForEach(p => p.IsSelected = inOrganization.Contains(p.EmployeeCode)
                ? !organization.Any(o => o.IsExcluded && o.EmployeeCode == p.EmployeeCode)
                : organization.Any(o => !o.IsExcluded && o.EmployeeCode == p.EmployeeCode));
            return employees;
        }

        /// <summary>
        /// The employees excluded for the user and added to the user.
        /// </summary>
        public List<UserEmployeeOrganizationModel> GetUserEmployeeOrganizationByUserCode(int securityUserCode)
        {
            return DapperDataLayer.Query<UserEmployeeOrganizationModel>(ConnectionString,
                    "SELECT [UserEmployeeOrgCode], [SecurityUserCode], [EmployeeCode], [IsExcluded] FROM [dbo].[SecurityUserEmployeeOrganization] WHERE [SecurityUserCode] = @SecurityUserCode ORDER BY [UserEmployeeOrgCode]",
                    new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).ToList();
        }

        /// <summary>
        /// Replaces the user's (search.UserId) exclusions and additions: the employees under the user's
        /// employee that the user must not see, and the employees from outside that the user sees.
        /// OperationResult is 1 once saved.
        /// </summary>
        public void SaveUserEmployeeOrganization(List<UserEmployeeOrganizationModel> userEmployeeExcludeInOrgList,
            List<UserEmployeeOrganizationModel> userEmployeesFromOutOrgList, PrivilegeOrganizationSearch search)
        {
            int securityUserCode = search.UserId.GetValueOrDefault();
            List<int> inOrganization = search.UserEmployees ?? new List<int>();
            var rows = (userEmployeeExcludeInOrgList ?? new List<UserEmployeeOrganizationModel>())
                .Where(p => inOrganization.Contains(p.EmployeeCode)).Select(p => new { p.EmployeeCode, IsExcluded = true })
                .Concat((userEmployeesFromOutOrgList ?? new List<UserEmployeeOrganizationModel>())
                    .Where(p => !inOrganization.Contains(p.EmployeeCode)).Select(p => new { p.EmployeeCode, IsExcluded = false }))
                .GroupBy(p => p.EmployeeCode).Select(p => p.First())
                .ToList();

            using (var transaction = new TransactionScope())
            {
                DapperDataLayer.Execute(ConnectionString,
                    "DELETE FROM [dbo].[SecurityUserEmployeeOrganization] WHERE [SecurityUserCode] = @SecurityUserCode",
                    new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } });
                foreach (var row in rows)
                {
                    DapperDataLayer.Execute(ConnectionString,
                        "INSERT INTO [dbo].[SecurityUserEmployeeOrganization] ([SecurityUserCode], [EmployeeCode], [IsExcluded]) VALUES (@SecurityUserCode, @EmployeeCode, @IsExcluded)",
                        new Dictionary<string, object> { { "SecurityUserCode", securityUserCode }, { "EmployeeCode", row.EmployeeCode }, { "IsExcluded", row.IsExcluded } });
                }
                transaction.Complete();
            }
            OperationResult = 1;
        }
    }
}
