using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DAL.WorkFlow;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;

namespace BLL.Personal
{
    /// <summary>
    /// The delegations of employees: an employee away hands the signatures of some request types
    /// to another employee (the delegator) for a period.
    /// </summary>
    public class EmployeeDelegationRepositry : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        /// The delegation's columns with the names of the employee and the delegator in the repository's language.
        /// </summary>
        private string DelegationColumns =>
            "d.[DelegationId], d.[EmployeeId], d.[DelegatorId], d.[FromDate], d.[ToDate], d.[RowStatusCode], d.[IsAddRequest], d.[CreationDate], d.[CreationDateHijri], " +
            (LanguageId == Languages.Arabic ? "e.[Arabic_Name] AS [EmployeeName], g.[Arabic_Name] AS [DelegationName]" : "e.[Name] AS [EmployeeName], g.[Name] AS [DelegationName]");

        private const string DelegationFrom =
            "FROM [dbo].[Emp_Delegation] d LEFT JOIN [dbo].[Employees] e ON e.[EmployeeCode] = d.[EmployeeId] LEFT JOIN [dbo].[Employees] g ON g.[EmployeeCode] = d.[DelegatorId]";

        public EmployeeDelegationRepositry(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The employee who signs in place of employeeCode on the given day for this request type,
        /// or null when no delegation covers it. A delegation to the requesting employee
        /// (requestEmployeeCode) does not count, since nobody signs their own request. UserId is
        /// the delegator's user, or 0 when the delegator has no user account.
        /// </summary>
        public EmployeeModel GetDelegatorId(DateTime? date, int employeeCode, RequestType requestType, int? requestEmployeeCode)
        {
            var day = date.GetValueOrDefault().Date;
            var delegationType = (int)requestType;
            var delegation = _dbContext.Emp_Delegation
                .Where(p => p.RowStatusCode != (int)RowStatus.Deleted)
                .Where(p => p.EmployeeId == employeeCode && day >= DbFunctions.TruncateTime(p.FromDate) && day <= DbFunctions.TruncateTime(p.ToDate))
                .Where(p => p.Emp_DelegationDetail.Any(d => d.DelegationTypeId == delegationType))
                .Where(p => !requestEmployeeCode.HasValue || p.DelegatorId != requestEmployeeCode)
                .OrderByDescending(p => p.FromDate)
                .FirstOrDefault();
            if (delegation == null)
                return null;

            var delegator = _dbContext.Employees.FirstOrDefault(p => p.EmployeeCode == delegation.DelegatorId);
            var user = _dbContext.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegation.DelegatorId);
            return new EmployeeModel
            {
                EmployeeCode = delegation.DelegatorId.GetValueOrDefault(),
                Name = delegator?.Name,
                Arabic_Name = delegator?.Arabic_Name,
                Active = (byte?)delegator?.Active,
                UserId = user?.SecurityUserCode ?? 0
            };
        }

        /// <summary>
        /// The request types a delegation hands over, named from requestTypes in the repository's language.
        /// </summary>
        public List<EmpDelegationDetailModel> GetDelegationDetalsForReqSignById(int delegationId, List<RequestTypeModel> requestTypes)
        {
            var typeIds = _dbContext.Emp_Delegation.Where(p => p.DelegationId == delegationId).SelectMany(p => p.Emp_DelegationDetail).Select(p => p.DelegationTypeId).ToList();
            return typeIds.Select(typeId =>
            {
                var requestType = requestTypes?.FirstOrDefault(p => p.RequestTypeId == typeId);
                return new EmpDelegationDetailModel
                {
                    DelegationTypeId = typeId,
                    RequestTypeName = LanguageId == Languages.Arabic ? requestType?.RequestTypeName : requestType?.RequestTypeNameEn
                };
            }).ToList();
        }

        /// <summary>
        /// A page of the delegations in force or waiting for their delegation request, of employees of
        /// the user's sections (all when none are given); a quick search matches the code or either
        /// employee's name.
        /// </summary>
        public PagingResult<EmpDelegationModel> GetAll(SerchEmpTrackModel search, PagingRequest pagingRequest)
        {
            var parameters = new Dictionary<string, object> { { "Active", (int)RowStatuses.Active } };
            var sql = $"SELECT {DelegationColumns} {DelegationFrom} WHERE (d.[RowStatusCode] = @Active OR d.[IsAddRequest] = 1)";
            if (search?.CurrentEmpSectionCode != null && search.CurrentEmpSectionCode.Count > 0)
            {
                sql += " AND e.[SectionCode] IN @SectionCodes";
                parameters.Add("SectionCodes", search.CurrentEmpSectionCode);
            }
            var delegations = DapperDataLayer.Query<EmpDelegationModel>(ConnectionString, sql + " ORDER BY d.[DelegationId] DESC", parameters).AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                delegations = delegations.Where(p => p.DelegationId.ToString().Contains(search.SrchQuickSearch) || (p.EmployeeName ?? "").Contains(search.SrchQuickSearch) || (p.DelegationName ?? "").Contains(search.SrchQuickSearch));
            }
            return delegations.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The delegation with its request types and sections, or null.
        /// </summary>
        public EmpDelegationModel GetById(int delegationId)
        {
            var parameters = new Dictionary<string, object> { { "DelegationId", delegationId } };
            var delegation = DapperDataLayer.Query<EmpDelegationModel>(ConnectionString,
                $"SELECT {DelegationColumns} {DelegationFrom} WHERE d.[DelegationId] = @DelegationId", parameters).FirstOrDefault();
            if (delegation == null)
                return null;
            delegation.Emp_DelegationDetail = GetDelegationRequestTypes(delegationId);
            delegation.Emp_DelegationSection = DapperDataLayer.Query<EmpDelegationSectionModel>(ConnectionString,
                "SELECT [DelegationId], [SectionCode] FROM [dbo].[Emp_DelegationSection] WHERE [DelegationId] = @DelegationId", parameters).ToList();
            return delegation;
        }

        /// <summary>
        /// The delegation as it is stored, for the audit log (GetById).
        /// </summary>
        public EmpDelegationModel GetDelegationForLog(int delegationId)
        {
            return GetById(delegationId);
        }

        /// <summary>
        /// The delegation with the names of the employee and the delegator, for its e-mail (GetById).
        /// </summary>
        public EmpDelegationModel GetDetialById(int delegationId)
        {
            return GetById(delegationId);
        }

        /// <summary>
        /// The request types the delegation hands over, named in the repository's language.
        /// </summary>
        public List<EmpDelegationDetailModel> GetDelegationRequestTypes(int delegationId)
        {
            var nameColumn = LanguageId == Languages.Arabic ? "[RequestTypeName]" : "[RequestTypeNameEn]";
            return DapperDataLayer.Query<EmpDelegationDetailModel>(ConnectionString,
                $"SELECT dd.[DelegationTypeId], r.{nameColumn} AS [RequestTypeName] FROM [dbo].[Emp_DelegationDetail] dd " +
                "LEFT JOIN [dbo].[WF_RequestType] r ON r.[RequestTypeId] = dd.[DelegationTypeId] WHERE dd.[DelegationId] = @DelegationId ORDER BY dd.[DelegationTypeId]",
                new Dictionary<string, object> { { "DelegationId", delegationId } }).ToList();
        }

        /// <summary>
        /// True when the employee has another delegation, in force or waiting for its request, whose
        /// period overlaps this one's.
        /// </summary>
        public bool CheckDelegationFound(EmpDelegationModel model)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[Emp_Delegation] WHERE [EmployeeId] = @EmployeeId AND [DelegationId] <> @DelegationId " +
                "AND ([RowStatusCode] = @Active OR [IsAddRequest] = 1) AND [FromDate] <= @ToDate AND [ToDate] >= @FromDate",
                new Dictionary<string, object>
                {
                    { "EmployeeId", model.EmployeeId }, { "DelegationId", model.DelegationId ?? 0 }, { "Active", (int)RowStatuses.Active },
                    { "FromDate", model.FromDate }, { "ToDate", model.ToDate }
                }) > 0;
        }

        /// <summary>
        /// True when the delegation waits for (or came in through) a delegation request.
        /// </summary>
        public bool CheckIsAddRequest(int delegationId)
        {
            return DapperDataLayer.ExecuteScalar<bool>(ConnectionString,
                "SELECT [IsAddRequest] FROM [dbo].[Emp_Delegation] WHERE [DelegationId] = @DelegationId",
                new Dictionary<string, object> { { "DelegationId", delegationId } });
        }

        /// <summary>
        /// Adds the delegation with its request types and sections and returns its new id;
        /// OperationResult is the delegation rows written.
        /// </summary>
        public int Add(EmpDelegationModel model)
        {
            int delegationId = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[Emp_Delegation] ([EmployeeId], [DelegatorId], [FromDate], [ToDate], [RowStatusCode], [IsAddRequest], [CreationDate], [CreationDateHijri]) " +
                "VALUES (@EmployeeId, @DelegatorId, @FromDate, @ToDate, @RowStatusCode, @IsAddRequest, @CreationDate, @CreationDateHijri); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DelegationParameters(model));
            OperationResult = delegationId > 0 ? 1 : 0;
            if (delegationId > 0)
                SaveDetails(delegationId, model);
            return delegationId;
        }

        /// <summary>
        /// Changes the delegation and puts its request types and sections in place of the stored
        /// ones; OperationResult is the delegation rows written.
        /// </summary>
        public void Edit(EmpDelegationModel model)
        {
            var parameters = DelegationParameters(model);
            parameters.Add("DelegationId", model.DelegationId);
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Emp_Delegation] SET [EmployeeId] = @EmployeeId, [DelegatorId] = @DelegatorId, [FromDate] = @FromDate, [ToDate] = @ToDate, " +
                "[RowStatusCode] = @RowStatusCode, [IsAddRequest] = @IsAddRequest WHERE [DelegationId] = @DelegationId",
                parameters);
            if (OperationResult > 0)
                SaveDetails(model.DelegationId.GetValueOrDefault(), model);
        }

        /// <summary>
        /// Takes the delegation out of force (InActive, no longer waiting for a request); the row
        /// stays for the audit log. OperationResult is the rows written.
        /// </summary>
        public void Delete(int delegationId)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Emp_Delegation] SET [RowStatusCode] = @InActive, [IsAddRequest] = @IsAddRequest WHERE [DelegationId] = @DelegationId",
                new Dictionary<string, object> { { "InActive", (int)RowStatuses.InActive }, { "IsAddRequest", false }, { "DelegationId", delegationId } });
        }

        /// <summary>
        /// The active employees of the location (every location when none is given) of the division
        /// when one is given, whose code or name contains the filter.
        /// </summary>
        public List<EmployeeModel> GetEmployeesDelegation(byte? locationCode, string filter, string divisionCode)
        {
            var parameters = new Dictionary<string, object> { { "LocationCode", locationCode } };
            var sql = "SELECT [EmployeeCode], [Name], [Arabic_Name], [SectionCode], [DivisionCode] FROM [dbo].[Employees] " +
                      "WHERE [Active] = 1 AND (@LocationCode IS NULL OR [LocationCode] = @LocationCode)";
            if (!string.IsNullOrEmpty(divisionCode))
            {
                sql += " AND [DivisionCode] = @DivisionCode";
                parameters.Add("DivisionCode", divisionCode);
            }
            var employees = DapperDataLayer.Query<EmployeeModel>(ConnectionString, sql + " ORDER BY [EmployeeCode]", parameters);
            if (!string.IsNullOrEmpty(filter))
            {
                employees = employees.Where(p => p.EmployeeCode.ToString().Contains(filter) || (p.Name ?? "").Contains(filter) || (p.Arabic_Name ?? "").Contains(filter));
            }
            return employees.ToList();
        }

        /// <summary>
        /// The active employees of the location (every location when none is given) that the employee
        /// may delegate to: all but the employee.
        /// </summary>
        public List<EmployeeModel> GetEmployeeDelegation(byte? locationCode, int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT [EmployeeCode], [Name], [Arabic_Name], [SectionCode], [DivisionCode] FROM [dbo].[Employees] " +
                "WHERE [Active] = 1 AND (@LocationCode IS NULL OR [LocationCode] = @LocationCode) AND [EmployeeCode] <> @EmployeeCode ORDER BY [EmployeeCode]",
                new Dictionary<string, object> { { "LocationCode", locationCode }, { "EmployeeCode", employeeCode } }).ToList();
        }

        private static Dictionary<string, object> DelegationParameters(EmpDelegationModel model)
        {
            return new Dictionary<string, object>
            {
                { "EmployeeId", model.EmployeeId }, { "DelegatorId", model.DelegatorId }, { "FromDate", model.FromDate }, { "ToDate", model.ToDate },
                { "RowStatusCode", model.RowStatusCode }, { "IsAddRequest", model.IsAddRequest },
                { "CreationDate", model.CreationDate }, { "CreationDateHijri", model.CreationDateHijri }
            };
        }

        /// <summary>
        /// Stores the delegation's request types and sections in place of the stored ones.
        /// </summary>
        private void SaveDetails(int delegationId, EmpDelegationModel model)
        {
            var parameters = new Dictionary<string, object> { { "DelegationId", delegationId } };
            DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Emp_DelegationDetail] WHERE [DelegationId] = @DelegationId", parameters);
            DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Emp_DelegationSection] WHERE [DelegationId] = @DelegationId", parameters);
            foreach (var detail in model.Emp_DelegationDetail ?? new List<EmpDelegationDetailModel>())
            {
                DapperDataLayer.Execute(ConnectionString,
                    "INSERT INTO [dbo].[Emp_DelegationDetail] ([DelegationId], [DelegationTypeId]) VALUES (@DelegationId, @DelegationTypeId)",
                    new Dictionary<string, object> { { "DelegationId", delegationId }, { "DelegationTypeId", detail.DelegationTypeId } });
            }
            foreach (var section in model.Emp_DelegationSection ?? new List<EmpDelegationSectionModel>())
            {
                DapperDataLayer.Execute(ConnectionString,
                    "INSERT INTO [dbo].[Emp_DelegationSection] ([DelegationId], [SectionCode]) VALUES (@DelegationId, @SectionCode)",
                    new Dictionary<string, object> { { "DelegationId", delegationId }, { "SectionCode", section.SectionCode } });
            }
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }

        /// <summary>
        /// GetDelegatorId for callers that name no requesting employee.
        /// </summary>
        public EmployeeModel GetDelegatorId(DateTime? date, int employeeCode, RequestType requestType)
        {
            return GetDelegatorId(date, employeeCode, requestType, null);
        }

        /// <summary>
        /// GetDelegatorId for callers that give the request type by its id.
        /// </summary>
        public EmployeeModel GetDelegatorId(DateTime? date, int employeeCode, int requestType, int? requestEmployeeCode)
        {
            return GetDelegatorId(date, employeeCode, (RequestType)requestType, requestEmployeeCode);
        }
    }
}
