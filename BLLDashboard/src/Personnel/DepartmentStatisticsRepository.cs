/*
 * Builds the department charts and lists on vacations and penalties for the dashboard, running
 * hand-written SQL through Dapper. Each of the three chart methods first counts or sums per
 * department. It then turns every row into a ChartModel whose value is that row's share of the
 * grand total and whose color is either decoded from a stored number or random. The two list
 * methods return the single leave or penalty rows behind those charts. Code-list filters arrive as
 * comma-separated strings and are matched through dbo.f_split, and the LanguageId given to the
 * base class picks between Arabic_Name and Name.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using Models.Dashboard.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Personnel
{
    /// <summary>
    /// Each method opens its own connection in a using block, so nothing is held between calls. The
    /// three chart methods connect through CommonFunctions.GetConnectionStringByConfig(), while
    /// GetEmployeesVactions and GetDepartmentByPenalties use the ConnectionString given to the
    /// constructor.
    /// </summary>
    public class DepartmentStatisticsRepository : BaseRepository
    {
        public DepartmentStatisticsRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        #region Statistics RepositoryDashboard  GetPenaltyTypeByDepartment

        /// <summary>
        /// Counts the penalties dated from search.FromPenaltyTypeDate to search.ToPenaltyTypeDate,
        /// both ends inclusive, for employees of the departments listed in search.UserDepartment.
        /// The result is one ChartModel per department. Unlike the filters in the other methods,
        /// this department filter is always applied.
        /// </summary>
        public List<ChartModel> GetPenaltyTypeForDepartment(PenaltiesTypesSearch search)
        {
            List<ChartModel> InforList = new List<ChartModel>();
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT");
                query.AppendLine("count(*) as CountOfDepartmentPenalty ,");
                query.AppendLine("dep.Name ,dep.Arabic_Name ,dep.DepartmentCode");
                query.AppendLine(" FROM Departments as dep");
                query.AppendLine("inner Join [dbo].[Employees] emp on emp.DepartmentCode = dep.DepartmentCode");
                query.AppendLine("inner Join [dbo].[Penalties] penalties on penalties.EmployeeCode = emp.EmployeeCode");
                query.AppendLine("inner Join [dbo].[PenaltiesList] penaltiesList on PenaltiesList.PenaltyCode = penalties.PenaltyCode");
                query.AppendLine("where penalties.Date  >= @fromDate and penalties.Date  <= @toDate");
                query.AppendLine("and"); query.AppendLine(" (emp.DepartmentCode IN(SELECT val FROM dbo.f_split(@userDepartments, ',')))");
                // Rows are grouped per department, so each department appears once with all its
                // penalties.
                query.AppendLine("group by dep.Name,dep.Arabic_Name, dep.DepartmentCode,dep.Name");

                // Dapper maps the aliased columns CountOfDepartmentPenalty, Name, Arabic_Name and
                // DepartmentCode onto PenaltyTypeModel by name.
                var infor = db.Query<PenaltyTypeModel>(query.ToString(), new { fromDate = search.FromPenaltyTypeDate, toDate = search.ToPenaltyTypeDate, userDepartments = search.UserDepartment }).ToList();
                // maxCount is the sum of counts over all rows, so value is each row's share of the
                // total. For example, 3 penalties out of 6 gives 0.5.
                var maxCount = infor.Sum(s => s.CountOfDepartmentPenalty);
                foreach (var item in infor)
                {

                    // MYColor is read as a packed number, blue * 65536 + green * 256 + red, and
                    // split back into its parts. For example 65280 gives blue 0, green 255 and red
                    // 0, so hex becomes "00FF00".
                    double color = item.MYColor;
                    int blue = (int)(color / (256 * 256));
                    int green = (int)((color - (blue * 65536)) / 256);
                    int red = (int)(color - (blue * 65536) - (green * 256));

                    // The alpha of 0 has no effect on the result, because hex is built only from
                    // R, G and B, each as two uppercase hex digits.
                    Color color2 = Color.FromArgb(0, red, green, blue);
                    string hex = color2.R.ToString("X2") + color2.G.ToString("X2") + color2.B.ToString("X2");
                    // A row with DepartmentCode 0 gets the fixed color "#348dc9", the category
                    // code "P" and the label DashboardRes.MsgAttandance. Other rows use
                    // Abbreviation and the Arabic or other name. category always ends in "_" plus
                    // that code, so a department named Sales with abbreviation SL gives
                    // "Sales_SL".
                    InforList.Add(new ChartModel()
                    {
                        FieldCode = item.DepartmentCode,
                        count = item.CountOfDepartmentPenalty,
                        value = Math.Round(((double)item.CountOfDepartmentPenalty / maxCount), 2),
                        color = item.DepartmentCode == 0 ? "#348dc9" : "#" + hex,
                        categoryCode = item.DepartmentCode == 0 ? "P" : item.Abbreviation,
                        category = (item.DepartmentCode == 0 ? DashboardRes.MsgAttandance :
                        (base.LanguageId == Languages.Arabic ? item.Arabic_Name : item.Name)) + "_" + (item.DepartmentCode == 0 ? "P" : item.Abbreviation)
                    });


                }
            }
            return InforList;

        }


        #endregion

        #region Statistics RepositoryDashboard  GetCountOfDepartmentVaction
        /// <summary>
        /// Sums DaysCount of the leave transactions whose AddDate lies between search.FromDate and
        /// search.ToDate, inclusive, for open departments (Closed = 0). The result is one row per
        /// department in ascending DepartmentCode order, optionally limited to the vacation codes
        /// in SrcVacationCode.
        /// </summary>
        public List<ChartModel> GetCountOfDepartmentVaction(DashboardModelSearch search)
        {
            List<ChartModel> InforList = new List<ChartModel>();
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT");
                query.AppendLine("Sum(DaysCount) as count,");
                // category takes the form "code|name"; department 7 gives "7|" followed by its
                // name. When @langCode is 1 the Arabic name is used, and ISNULL falls back to Name
                // if Arabic_Name is NULL.
                query.AppendLine("Try_Cast(dep.DepartmentCode AS varchar(max)) + '|' + case when @langCode = 1 then ISNULL(dep.Arabic_Name,dep.Name) else dep.Name end as category,");
                query.AppendLine("dep.DepartmentCode as categoryCode");
                query.AppendLine("FROM Departments as dep");
                query.AppendLine("inner Join [dbo].[Employees] emp on emp.DepartmentCode = dep.DepartmentCode");
                query.AppendLine("inner Join [dbo].[LeaveTransaction]  on LeaveTransaction.EmployeeCode = emp.EmployeeCode");
                query.AppendLine("inner Join [dbo].[VacationType]  on VacationType.VacationCode = LeaveTransaction.VacationCode");
                query.AppendLine("where dep.Closed=0 ");
                query.AppendLine("and AddDate BETWEEN @fromDate AND @toDate");
                // Only a null SrcVacationCode skips this filter; an empty string still adds it.
                if (search.SrcVacationCode != null)
                {
                    query.AppendLine("and"); query.AppendLine(" ( VacationType.VacationCode IN(SELECT val FROM dbo.f_split(@VacationCode, ',')))");
                }
                query.AppendLine("group by dep.DepartmentCode,dep.Name,dep.Arabic_Name");
                query.AppendLine("order by dep.DepartmentCode");

                // The aliases count, category and categoryCode let Dapper fill ChartModel
                // directly, so no intermediate model is needed.
                var infor = db.Query<ChartModel>(query.ToString(), new { langCode = (int)base.LanguageId, fromDate = search.FromDate, toDate = search.ToDate, VacationCode = search.SrcVacationCode }).ToList();
                // count is the total across all departments, and each row's value is its share of
                // it. For example, 10 days out of 40 gives 0.25.
                var count = infor.Sum(s => s.count);
                // A new Random is created on every call, so colors change between calls.
                // rand.Next(0x1000000) yields 0 to 0xFFFFFF, and X6 pads it to six digits, so 255
                // becomes "#0000FF".
                var rand = new Random();
                foreach (var item in infor)
                {
                    // FieldCode is copied from categoryCode, so it holds the department code.
                    item.FieldCode = item.categoryCode;
                    item.value = Math.Round(((double)item.count / count), 2);
                    item.color = item.color = string.Format("#{0:X6}", rand.Next(0x1000000));
                    InforList.Add(item);
                }
            }
            return InforList;

        }


        #endregion

        #region Statistics RepositoryDashboard  GetEmployeesVactions

        /// <summary>
        /// Returns one row per leave transaction, with no grouping. Each row carries the employee,
        /// the section, department and vacation-type names in the chosen language, and AddDate as
        /// ActionDate. The inner join on Sections leaves out employees whose section has no
        /// matching row.
        /// </summary>
        public List<EmployeeDashboardModel> GetEmployeesVactions(DashboardModelSearch search)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {

                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT");
                query.AppendLine("DaysCount,emp.EmployeeCode,");
                query.AppendLine(" emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName ");
                query.AppendLine("  , case when @langCode = 1 then dep.Arabic_Name else dep.Name end as DepartmentName,");
                query.AppendLine("case when @langCode = 1 then VacationType.Arabic_Name else VacationType.Name end as VacationName,");
                query.AppendLine("LeaveTransaction.AddDate as ActionDate");
                query.AppendLine("FROM Departments as dep");
                query.AppendLine("inner Join [dbo].[Employees] emp on emp.DepartmentCode = dep.DepartmentCode");
                query.AppendLine("inner Join [dbo].[Sections] sec on sec.SectionCode = emp.SectionCode");
                query.AppendLine("inner Join [dbo].[LeaveTransaction]  on LeaveTransaction.EmployeeCode = emp.EmployeeCode");
                query.AppendLine("inner Join [dbo].[VacationType]  on VacationType.VacationCode = LeaveTransaction.VacationCode");
                query.AppendLine("where dep.Closed=0");
                query.AppendLine("and LeaveTransaction.AddDate BETWEEN @fromDate AND @toDate");
                // Both filters here use IsNullOrEmpty, so an empty string skips them. Each filter
                // applies on its own, and when both are set they combine with AND.
                if (!string.IsNullOrEmpty(search.SrcVacationCode))
                {
                    query.AppendLine("and"); query.AppendLine(" (VacationType.VacationCode IN(SELECT val FROM dbo.f_split(@VacationCode, ',')))");
                }
                if (!string.IsNullOrEmpty(search.SrcDepartmentCodes))
                {
                    query.AppendLine("and"); query.AppendLine(" (dep.DepartmentCode IN(SELECT val FROM dbo.f_split(@departmentCodes, ',')))");
                }
                return db.Query<EmployeeDashboardModel>(query.ToString(), new { langCode = (int)base.LanguageId, fromDate = search.FromDate, toDate = search.ToDate, VacationCode = search.SrcVacationCode, departmentCodes = search.SrcDepartmentCodes }).ToList();
            }
        }
        #endregion

        #region Statistics RepositoryDashboard  GetDepartmentPenaltiesStatistics
        /// <summary>
        /// Counts the penalties per open department whose Date lies between search.FromDate and
        /// search.ToDate, optionally limited to the codes in SrcPenaltyCode. There is no ORDER BY,
        /// so the order of the rows is left to SQL Server.
        /// </summary>
        public List<ChartModel> GetDepartmentPenaltiesStatistics(DashboardModelSearch search)
        {
            List<ChartModel> InforList = new List<ChartModel>();
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT");
                query.AppendLine("count(*) as count,");
                // category takes the form "code|name". There is no ISNULL fallback here, so under
                // SQL Server's default null concatenation a NULL Arabic_Name makes category NULL
                // when @langCode is 1.
                query.AppendLine(" Try_Cast(dep.DepartmentCode AS varchar(max)) + '|' + case when @langCode = 1 then dep.Arabic_Name else dep.Name end as category,");
                query.AppendLine("dep.DepartmentCode as categoryCode");
                query.AppendLine("FROM Departments as dep");
                query.AppendLine("inner Join [dbo].[Employees] emp on emp.DepartmentCode = dep.DepartmentCode");
                query.AppendLine("inner Join [dbo].Penalties on Penalties.EmployeeCode = emp.EmployeeCode");
                query.AppendLine("inner Join [dbo].PenaltiesList  on PenaltiesList.PenaltyCode = Penalties.PenaltyCode");
                query.AppendLine("where dep.Closed=0 ");
                query.AppendLine("and Penalties.Date BETWEEN @fromDate AND @toDate");
                // As in the vacation chart, only a null SrcPenaltyCode skips this filter.
                if (search.SrcPenaltyCode != null)
                {
                    query.AppendLine("and"); query.AppendLine("  PenaltiesList.PenaltyCode IN(SELECT val FROM dbo.f_split(@PenaltyCode, ','))");
                }
                query.AppendLine("group by dep.DepartmentCode,dep.Name,dep.Arabic_Name");
                var infor = db.Query<ChartModel>(query.ToString(), new { langCode = (int)base.LanguageId, fromDate = search.FromDate, toDate = search.ToDate, PenaltyCode = search.SrcPenaltyCode }).ToList();
                var count = infor.Sum(s => s.count);
                var rand = new Random();
                foreach (var item in infor)
                {
                    item.FieldCode = item.categoryCode;
                    // For example, 3 penalties out of 12 in total give a value of 0.25.
                    item.value = Math.Round(((double)item.count / count), 2);
                    item.color = item.color = string.Format("#{0:X6}", rand.Next(0x1000000));
                    InforList.Add(item);
                }
            }
            return InforList;

        }


        #endregion

        #region Statistics RepositoryDashboard  GetDepartmentByPenalties
        /// <summary>
        /// Returns one row per penalty in the date range, with amount, employee, section and
        /// department, largest amount first, optionally limited by penalty and department codes.
        /// </summary>
        public List<EmployeeDashboardModel> GetDepartmentByPenalties(DashboardModelSearch search)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT");
                // Srial numbers the rows 1, 2, 3 and so on by descending Amount. Because the final
                // ORDER BY uses the same key, the numbering matches the order of the output, and
                // ties between equal amounts fall in no fixed order.
                query.AppendLine("row_number() Over (Order by  Penalties.Amount DESC) as Srial,Amount,emp.EmployeeCode,");
                query.AppendLine("emp.Arabic_Name, emp.Name,");
                query.AppendLine("case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,");
                // Unlike the chart methods, DepartmentName joins code and name with "-", giving
                // for example "7-" followed by the name.
                query.AppendLine("Try_Cast(dep.DepartmentCode  AS varchar(max))  + '-' +  case when @langCode = 1 then dep.Arabic_Name else dep.Name end as DepartmentName,");
                query.AppendLine("Penalties.Date  as ActionDate");
                query.AppendLine("FROM Departments as dep");
                query.AppendLine("inner Join [dbo].[Employees] emp on emp.DepartmentCode = dep.DepartmentCode");
                query.AppendLine("inner Join [dbo].Penalties on Penalties.EmployeeCode = emp.EmployeeCode");
                query.AppendLine("inner Join [dbo].[Sections] sec on sec.SectionCode = emp.SectionCode");
                query.AppendLine("inner Join [dbo].PenaltiesList  on PenaltiesList.PenaltyCode = Penalties.PenaltyCode");
                query.AppendLine("where dep.Closed=0 ");
                if (!string.IsNullOrEmpty(search.SrcPenaltyCode))
                {
                    query.AppendLine("and"); query.AppendLine(" PenaltiesList.PenaltyCode IN(SELECT val FROM dbo.f_split(@PenaltyCode, ','))");
                }
                if (!string.IsNullOrEmpty(search.SrcDepartmentCodes))
                {
                    query.AppendLine("and"); query.AppendLine(" dep.DepartmentCode IN(SELECT val FROM dbo.f_split(@departmentCodes, ','))");
                }
                // The date range comes after the optional filters. Every condition is joined with
                // AND, so this placement does not change the result.
                query.AppendLine("and Penalties.Date BETWEEN @fromDate AND @toDate");
                query.AppendLine("order by Amount DESC");
                return db.Query<EmployeeDashboardModel>(query.ToString(), new { langCode = (int)base.LanguageId, fromDate = search.FromDate, toDate = search.ToDate, departmentCodes = search.SrcDepartmentCodes, PenaltyCode = search.SrcPenaltyCode }).ToList();
            }
        }
        #endregion
    }
}
