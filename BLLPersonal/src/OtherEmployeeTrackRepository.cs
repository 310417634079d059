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
    /// The tracks of an employee for a request type and another code (a vacation, general request,
    /// residence, financial payment, permission or monthly effect type; none for the request type
    /// itself), table WF_OtherEmployeeTrack.
    /// </summary>
    public class OtherEmployeeTrackRepository : BaseRepository
    {
        public OtherEmployeeTrackRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        private string Select =>
            "SELECT o.[OtherEmployeeTrackId], o.[EmployeeId], o.[RequestTypeId], o.[OtherCode], o.[TrackId], " +
            (LanguageId == Languages.Arabic ? "t.[TrackName]" : "t.[TrackNameEn]") + " AS [TrackName], " +
            (LanguageId == Languages.Arabic ? "e.[Arabic_Name]" : "e.[Name]") + " AS [EmployeeName] " +
            "FROM [dbo].[WF_OtherEmployeeTrack] o LEFT JOIN [dbo].[WF_Track] t ON t.[TrackId] = o.[TrackId] " +
            "LEFT JOIN [dbo].[Employees] e ON e.[EmployeeCode] = o.[EmployeeId] ";

        /// <summary>
        /// The condition on the row of an employee, request type and other code (none: no other code).
        /// </summary>
        private static string SameKey(string alias, int? otherCode)
        {
            return $"{alias}[EmployeeId] = @EmployeeId AND {alias}[RequestTypeId] = @RequestTypeId AND " +
                (otherCode.HasValue ? $"{alias}[OtherCode] = @OtherCode" : $"{alias}[OtherCode] IS NULL");
        }

        /// <summary>
        /// A page of the employees that have tracks (one row each), of the user's employees when the
        /// search names them; a quick search matches the employee code or name.
        /// </summary>
        public PagingResult<OtherEmployeeTrackModel> GetAll(SerchEmpTrackModel search, PagingRequest pagingRequest)
        {
            search = search ?? new SerchEmpTrackModel();
            var employees = DapperDataLayer.Query<OtherEmployeeTrackModel>(ConnectionString, Select + "ORDER BY o.[EmployeeId], o.[OtherEmployeeTrackId]")
                .GroupBy(p => p.EmployeeId).Select(g => g.First())
                .Where(p => search.CurrentEmpUserEmployees == null || search.CurrentEmpUserEmployees.Contains(p.EmployeeId.GetValueOrDefault()))
                .Where(p => !search.SchEmployeeCode.HasValue || p.EmployeeId == search.SchEmployeeCode)
                .AsQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                employees = employees.Where(p => p.EmployeeId.ToString().Contains(search.SrchQuickSearch) || (p.EmployeeName ?? "").Contains(search.SrchQuickSearch));
            }
            return employees.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// All the tracks of the employee.
        /// </summary>
        public List<OtherEmployeeTrackModel> GetByEmployeeId(int employeeId)
        {
            return DapperDataLayer.Query<OtherEmployeeTrackModel>(ConnectionString, Select + "WHERE o.[EmployeeId] = @EmployeeId ORDER BY o.[OtherEmployeeTrackId]",
                new Dictionary<string, object> { { "EmployeeId", employeeId } }).ToList();
        }

        /// <summary>
        /// The employee's first track row (the grid's row of the employee), or null.
        /// </summary>
        public OtherEmployeeTrackModel GetById(int employeeId)
        {
            return GetByEmployeeId(employeeId).FirstOrDefault();
        }

        /// <summary>
        /// The employee's track for the request type and other code, or null.
        /// </summary>
        public OtherEmployeeTrackModel GetOtherEmployeeTrack(int employeeId, int? otherCode, int requestTypeId)
        {
            return DapperDataLayer.Query<OtherEmployeeTrackModel>(ConnectionString, Select + "WHERE " + SameKey("o.", otherCode),
                new Dictionary<string, object> { { "EmployeeId", employeeId }, { "RequestTypeId", requestTypeId }, { "OtherCode", otherCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The employee's track for the request type itself (no other code), or null.
        /// </summary>
        public OtherEmployeeTrackModel GetEmployeeTrack(int employeeId, int requestTypeId)
        {
            return GetOtherEmployeeTrack(employeeId, null, requestTypeId);
        }

        /// <summary>
        /// The employee's track of the request type for the vacation type, or null.
        /// </summary>
        public OtherEmployeeTrackModel GetVacationEmployeeTrack(int employeeId, int requestTypeId, byte vacationCode)
        {
            return GetOtherEmployeeTrack(employeeId, vacationCode, requestTypeId);
        }

        /// <summary>
        /// True when any of the employees has a track row.
        /// </summary>
        public bool AreSectionEmployeesAssignedToTrack(List<int> employeeCodes)
        {
            if (employeeCodes == null || employeeCodes.Count == 0)
                return false;
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(*) FROM [dbo].[WF_OtherEmployeeTrack] WHERE [EmployeeId] IN @EmployeeCodes",
                new Dictionary<string, object> { { "EmployeeCodes", employeeCodes } }) > 0;
        }

        /// <summary>
        /// Adds the track row; OperationResult is the rows written.
        /// </summary>
        public void Add(OtherEmployeeTrackModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[WF_OtherEmployeeTrack] ([EmployeeId], [RequestTypeId], [OtherCode], [TrackId]) VALUES (@EmployeeId, @RequestTypeId, @OtherCode, @TrackId)",
                Parameters(model));
        }

        /// <summary>
        /// Sets the track of the employee's row for the request type and other code; OperationResult is the rows written.
        /// </summary>
        public void Edit(OtherEmployeeTrackModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[WF_OtherEmployeeTrack] SET [TrackId] = @TrackId WHERE " + SameKey("", model.OtherCode),
                Parameters(model));
        }

        /// <summary>
        /// Deletes all the tracks of the employee, given back in deletedRecords (no row is changed, so
        /// updatedRecord stays as it is); OperationResult is the rows deleted.
        /// </summary>
        public void Delete(int employeeId, ref OtherEmployeeTrackModel updatedRecord, ref List<OtherEmployeeTrackModel> deletedRecords)
        {
            deletedRecords = GetByEmployeeId(employeeId);
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[WF_OtherEmployeeTrack] WHERE [EmployeeId] = @EmployeeId",
                new Dictionary<string, object> { { "EmployeeId", employeeId } });
        }

        private static Dictionary<string, object> Parameters(OtherEmployeeTrackModel model)
        {
            return new Dictionary<string, object>
            {
                { "EmployeeId", model.EmployeeId }, { "RequestTypeId", model.RequestTypeId },
                { "OtherCode", model.OtherCode }, { "TrackId", model.TrackId }
            };
        }

        /// <summary>
        /// The employee's track of the request type that is marked for requests over the budget
        /// (WF_Track.IsOverloadBudget); an empty model when there is none.
        /// </summary>
        public Models.WorkFlow.EmployeeTrackModel GetEmployeeTrackOverLoadBudget(int employeeId, int requestTypeId)
        {
            return DapperDataLayer.Query<Models.WorkFlow.EmployeeTrackModel>(ConnectionString,
                       "SELECT TOP 1 o.[EmployeeId], o.[RequestTypeId], o.[TrackId], " + (LanguageId == Languages.Arabic ? "t.[TrackName]" : "t.[TrackNameEn]") + " AS [TrackName], t.[IsOverloadBudget] " +
                       "FROM [dbo].[WF_OtherEmployeeTrack] o INNER JOIN [dbo].[WF_Track] t ON t.[TrackId] = o.[TrackId] " +
                       "WHERE o.[EmployeeId] = @EmployeeId AND o.[RequestTypeId] = @RequestTypeId AND t.[IsOverloadBudget] = 1 AND t.[IsClosed] = 0",
                       new Dictionary<string, object> { { "EmployeeId", employeeId }, { "RequestTypeId", requestTypeId } })
                   .FirstOrDefault() ?? new Models.WorkFlow.EmployeeTrackModel();
        }

        /// <summary>
        /// True when the track is the one for requests over the budget (WF_Track.IsOverloadBudget).
        /// </summary>
        public bool IsOverloadBudget(int trackId)
        {
            return DapperDataLayer.Query<bool>(ConnectionString,
                       "SELECT [IsOverloadBudget] FROM [dbo].[WF_Track] WHERE [TrackId] = @TrackId",
                       new Dictionary<string, object> { { "TrackId", trackId } })
                   .FirstOrDefault();
        }
    }
}
