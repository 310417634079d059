/*
 * Counts and lists employees' workflow requests over a date range: the self-service ones (request
 * types of the normal category) and the academic ones (every other category). Both the per-type
 * chart and the drill-down list go through AppendRequestsFromWhere, so a type's chart count and
 * its listed requests come from the same filter. Parameters supplies the values for both queries.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Personnel
{
    /// <summary>
    /// The requests employees sent in a period, by request type: the self-service requests (request types
    /// of the normal category) and the academic ones (every other category). A request is counted when it
    /// is a main request (not a cancel request), not cancelled, of an employee of the user's sections or
    /// employees (or of no employee, unless HaveEmployee), and in one of the department approval states
    /// chosen (pending 0, accepted 1, refused 2; none chosen: any state).
    /// </summary>
    public class SelfServiceRequestsRepository : BaseRepository
    {
        /// <summary>
        /// Compared with rt.CategoryCode: equal for self-service requests, unequal for academic
        /// ones.
        /// </summary>
        private const int NormalCategory = 1;

        public SelfServiceRequestsRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        public List<ChartModel> GetSelfServiceRequests(DashboardModelSearch search)
        {
            return GetRequestsChart(search, false);
        }

        public List<ChartModel> GetAcademicRequests(DashboardModelSearch search)
        {
            return GetRequestsChart(search, true);
        }

        /// <summary>
        /// The self-service requests themselves, of the request type RequestTypeId when given.
        /// </summary>
        public List<EmployeeDashboardModel> GetSelfServiceRequestsEmployees(DashboardModelSearch search)
        {
            return GetRequestsEmployees(search, false);
        }

        /// <summary>
        /// The academic requests themselves, of the request type RequestTypeId when given.
        /// </summary>
        public List<EmployeeDashboardModel> GetAcademicRequestsEmployees(DashboardModelSearch search)
        {
            return GetRequestsEmployees(search, true);
        }

        /// <summary>
        /// Counts requests per request type in type order. Each value is that type's share of the
        /// total, rounded to 2 places: with counts 3 and 1 the total is 4 and the values are 0.75
        /// and 0.25. With no rows the loop never runs, so the zero total is never divided by.
        /// </summary>
        private List<ChartModel> GetRequestsChart(DashboardModelSearch search, bool academic)
        {
            var result = new List<ChartModel>();
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var query = new StringBuilder();
                query.AppendLine("SELECT COUNT(1) AS count,");
                query.AppendLine("case when @langCode = 1 then rt.RequestTypeName else rt.RequestTypeNameEn end AS category,");
                query.AppendLine("CAST(rt.RequestTypeId AS varchar(20)) AS categoryCode");
                AppendRequestsFromWhere(query, search, academic);
                query.AppendLine("group by rt.RequestTypeId, rt.RequestTypeName, rt.RequestTypeNameEn");
                query.AppendLine("order by rt.RequestTypeId");

                var items = db.Query<ChartModel>(query.ToString(), Parameters(search)).ToList();
                var total = items.Sum(s => s.count);
                var rand = new Random();
                foreach (var item in items)
                {
                    // FieldCode takes the request type so that a click on the chart can ask for its requests.
                    item.FieldCode = item.categoryCode;
                    item.value = Math.Round(item.count / total, 2);
                    // Any colour from 000000 to FFFFFF, written as six hex digits. The generator
                    // is new on each call, so a type's colour can change between calls.
                    item.color = string.Format("#{0:X6}", rand.Next(0x1000000));
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Lists each matching request with its employee, section and department, newest request
        /// first.
        /// </summary>
        private List<EmployeeDashboardModel> GetRequestsEmployees(DashboardModelSearch search, bool academic)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var query = new StringBuilder();
                query.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name,");
                query.AppendLine("case when @langCode = 1 then emp.Arabic_Name else emp.Name end AS EmployeeName,");
                query.AppendLine("case when @langCode = 1 then sec.Arabic_Name else sec.Name end AS SectionName,");
                query.AppendLine("case when @langCode = 1 then dep.Arabic_Name else dep.Name end AS DepartmentName,");
                query.AppendLine("mr.MasterRequestNo AS Srial, mr.RequestDate AS ActionDate");
                AppendRequestsFromWhere(query, search, academic);
                if (search.RequestTypeId.HasValue)
                {
                    // This joins the WHERE clause left open by AppendRequestsFromWhere, so it has
                    // to be appended after that call and before ORDER BY.
                    query.AppendLine("and rt.RequestTypeId = @requestTypeId");
                }
                query.AppendLine("order by mr.RequestDate desc");
                return db.Query<EmployeeDashboardModel>(query.ToString(), Parameters(search)).ToList();
            }
        }

        /// <summary>
        /// Writes the FROM and WHERE shared by the chart and the list, leaving the WHERE open for
        /// further "and" conditions. The left joins keep requests with no employee. Those rows have
        /// null section and employee codes, so only the first branch of the scope test below can
        /// admit them.
        /// </summary>
        private static void AppendRequestsFromWhere(StringBuilder query, DashboardModelSearch search, bool academic)
        {
            query.AppendLine("FROM [dbo].[WF_MasterRequests] mr");
            query.AppendLine("inner join [dbo].[WF_RequestType] rt on rt.RequestTypeId = mr.RequestTypeCode");
            query.AppendLine("left join [dbo].[Employees] emp on emp.EmployeeCode = mr.EmployeeCode");
            query.AppendLine("left join [dbo].[Sections] sec on sec.SectionCode = emp.SectionCode");
            query.AppendLine("left join [dbo].[Departments] dep on dep.DepartmentCode = emp.DepartmentCode");
            // A null Canceled counts as not cancelled.
            query.AppendLine("where mr.MainType = 0 and ISNULL(mr.Canceled, 0) = 0");
            query.AppendLine("and mr.RequestDate BETWEEN @fromDate AND @toDate");
            query.AppendLine(academic ? "and rt.CategoryCode <> @normalCategory" : "and rt.CategoryCode = @normalCategory");
            // The parentheses keep the three alternatives together, so the approval-state
            // condition appended below applies to all of them.
            query.AppendLine("and ((mr.EmployeeCode IS NULL and @haveEmployee = 0)");
            query.AppendLine("or emp.SectionCode IN (SELECT val FROM dbo.f_split(@sectionCodes, ','))");
            query.AppendLine("or CAST(mr.EmployeeCode AS varchar(20)) IN (SELECT val FROM dbo.f_split(@employeeCodes, ',')))");
            // The states are fixed literals chosen by flags and never user text, so they can be
            // joined into the SQL. With no flag set, no condition is added and every state passes.
            var states = new List<string>();
            if (search.DeptPending) states.Add("0");
            if (search.DeptAccepted) states.Add("1");
            if (search.DeptRefused) states.Add("2");
            if (states.Count > 0)
            {
                query.AppendLine("and mr.DepartmentApproval IN (" + string.Join(",", states) + ")");
            }
        }

        /// <summary>
        /// Null section or employee code lists are sent as empty strings. The same parameters serve
        /// the chart and the list, although only the list refers to requestTypeId.
        /// </summary>
        private object Parameters(DashboardModelSearch search)
        {
            return new
            {
                langCode = (int)LanguageId,
                fromDate = search.FromDate,
                toDate = search.ToDate,
                normalCategory = NormalCategory,
                haveEmployee = search.HaveEmployee,
                sectionCodes = search.SectionCodes ?? string.Empty,
                employeeCodes = search.EmployeeCodes ?? string.Empty,
                requestTypeId = search.RequestTypeId
            };
        }
    }
}
