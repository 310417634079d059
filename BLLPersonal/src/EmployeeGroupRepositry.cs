using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Personal;

namespace BLL.Personal
{
    /// <summary>
    /// The employee groups (table EmployeeGroup) and their employees (table Employee_EmployeeGroup).
    /// </summary>
    public class EmployeeGroupRepositry : BaseRepository
    {
        private const string Columns = "[EmployeeGroupCode], [Name], [Arabic_Name], [CreatedBy], [CreationDate], [ModifiedBy], [ModificationDate]";

        public EmployeeGroupRepositry(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// A page of the groups; a quick search matches the code or either name.
        /// </summary>
        public PagingResult<EmployeeGroupModel> GetAllEmployeeGroup(EmployeeSearch search, PagingRequest pagingRequest)
        {
            var groups = DapperDataLayer.Query<EmployeeGroupModel>(ConnectionString,
                $"SELECT {Columns} FROM [dbo].[EmployeeGroup] ORDER BY [EmployeeGroupCode]").AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                groups = groups.Where(p => p.EmployeeGroupCode.ToString().Contains(search.SrchQuickSearch) || (p.Name ?? "").Contains(search.SrchQuickSearch) || (p.Arabic_Name ?? "").Contains(search.SrchQuickSearch));
            }
            return groups.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The group with this code, or null.
        /// </summary>
        public EmployeeGroupModel GetById(int employeeGroupCode)
        {
            return DapperDataLayer.Query<EmployeeGroupModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[EmployeeGroup] WHERE [EmployeeGroupCode] = @Code",
                new Dictionary<string, object> { { "Code", employeeGroupCode } }).FirstOrDefault();
        }

        /// <summary>
        /// Adds the group and returns its new code; OperationResult is the rows written.
        /// </summary>
        public int Add(EmployeeGroupModel model)
        {
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[EmployeeGroup] ([Name], [Arabic_Name], [CreatedBy], [CreationDate]) VALUES (@Name, @Arabic_Name, @CreatedBy, @CreationDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name }, { "CreatedBy", model.CreatedBy }, { "CreationDate", model.CreationDate } });
            OperationResult = code > 0 ? 1 : 0;
            return code;
        }

        /// <summary>
        /// Changes the group's names and who changed it when; OperationResult is the rows written.
        /// </summary>
        public void Edit(EmployeeGroupModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[EmployeeGroup] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name, [ModifiedBy] = @ModifiedBy, [ModificationDate] = @ModificationDate WHERE [EmployeeGroupCode] = @Code",
                new Dictionary<string, object>
                {
                    { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name }, { "ModifiedBy", model.ModifiedBy },
                    { "ModificationDate", model.ModificationDate }, { "Code", model.EmployeeGroupCode }
                });
        }

        /// <summary>
        /// Deletes the group with its employees; OperationResult is the group rows deleted.
        /// </summary>
        public void Delete(int employeeGroupCode)
        {
            var parameters = new Dictionary<string, object> { { "Code", employeeGroupCode } };
            DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Employee_EmployeeGroup] WHERE [EmployeeGroupCode] = @Code", parameters);
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[EmployeeGroup] WHERE [EmployeeGroupCode] = @Code", parameters);
        }

        /// <summary>
        /// Puts the selected employees of the list in their group and takes the others out; OperationResult
        /// is the number of employees handled.
        /// </summary>
        public void SaveEmployeesGroup(List<Employee_EmployeeGroupModel> employees)
        {
            int handled = 0;
            foreach (var employee in employees ?? new List<Employee_EmployeeGroupModel>())
            {
                var parameters = new Dictionary<string, object> { { "Code", employee.EmployeeGroupCode }, { "EmployeeCode", employee.EmployeeCode } };
                DapperDataLayer.Execute(ConnectionString,
                    "DELETE FROM [dbo].[Employee_EmployeeGroup] WHERE [EmployeeGroupCode] = @Code AND [EmployeeCode] = @EmployeeCode", parameters);
                if (employee.IsSelected)
                {
                    DapperDataLayer.Execute(ConnectionString,
                        "INSERT INTO [dbo].[Employee_EmployeeGroup] ([EmployeeGroupCode], [EmployeeCode]) VALUES (@Code, @EmployeeCode)", parameters);
                }
                handled++;
            }
            OperationResult = handled;
        }

        /// <summary>
        /// The employees of the group (none without a group).
        /// </summary>
        public List<EmployeeModel> GetEmployees(int? employeeGroupCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT e.[EmployeeCode], e.[Name], e.[Arabic_Name], e.[SectionCode], e.[PositionCode] FROM [dbo].[Employees] e " +
                "INNER JOIN [dbo].[Employee_EmployeeGroup] g ON g.[EmployeeCode] = e.[EmployeeCode] WHERE g.[EmployeeGroupCode] = @Code ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object> { { "Code", employeeGroupCode } }).ToList();
        }
    }
}
