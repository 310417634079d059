/*
 * Feeds a birthday chart and its drill-down list from the Employees and Sections tables. Both
 * methods apply the same birthday window, built from the month and day of the search's FromDate
 * and ToDate. They also share the same comma-separated section and employee filters, expanded by
 * dbo.f_split. GetBirthDatesEmpSections groups the matches by section into pie slices with a share
 * and a random color. GetBirthDatesEmployees returns the matching employees with their localized
 * section name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using BLL.Base;
using Models.Base;
using Models.Dashboard;
using Dapper;
using System.Linq;
using Models.Dashboard.Personnel;

namespace BLL.Dashboard.Personnel
{
    public class EmployeeBirthDateRepository : BaseRepository
    {
        public EmployeeBirthDateRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {

        }
        /// <summary>
        /// Counts employees per section whose birth month and day, taken together, fall within the
        /// window. Years are ignored.
        /// </summary>
        public List<ChartModel> GetBirthDatesEmpSections(DashboardModelSearch search)
        {
            List<ChartModel> retValue = new List<ChartModel>();
            // The chart query opens its connection from
            // CommonFunctions.GetConnectionStringByConfig; the list query below uses the
            // constructor's connection string.
            using (IDbConnection connection = new SqlConnection(BLL.Base.CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder sql = new StringBuilder();
                // The category label has the form "section name&section code", as in
                // QualificationRepository.
                sql.AppendLine("select COUNT(EmployeeCode) as count ,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end + '&'+Sec.SectionCode as category ");
                sql.AppendLine("from Employees as emp ");
                sql.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                // Month and day are tested together as one position in the year, so a window may
                // span month ends and the year end.
                sql.AppendLine("where ((MONTH(emp.BirthDate) * 100 + DAY(emp.BirthDate)) between (@fromMonths * 100 + @fromDays) and (@toMonths * 100 + @toDays) or (@fromMonths * 100 + @fromDays > @toMonths * 100 + @toDays and (MONTH(emp.BirthDate) * 100 + DAY(emp.BirthDate) >= @fromMonths * 100 + @fromDays or MONTH(emp.BirthDate) * 100 + DAY(emp.BirthDate) <= @toMonths * 100 + @toDays))) ");
                sql.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sql.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sql.AppendLine("group by Sec.SectionCode, Sec.Arabic_Name, Sec.Name");

                List<ChartModel> searchModel = connection.Query<ChartModel>(sql.ToString(),
                    new
                    {
                        langCode = (int)LanguageId,
                        fromDays = search.FromDate.Day,
                        toDays = search.ToDate.Day,
                        fromMonths = search.FromDate.Month,
                        toMonths = search.ToDate.Month,
                        sectioncodes = search.SectionCodes,
                        empCodes = search.EmployeeCodes
                    }).ToList();
                // The sum of all section counts is the denominator; with no rows the loop does not
                // run and an empty list is returned.
                var sum = searchModel.Sum(p => p.count);
                // A new Random is made on each call, so colors change on every request and two
                // sections may get the same color.
                Random random = new Random();

                foreach (var model in searchModel)
                {
                    // The slice value is the section's count divided by that sum, rounded to two
                    // decimal places.
                    model.value = Math.Round(model.count / sum, 2);
                    // Next(0x1000000) yields 0 to 0xFFFFFF and X6 pads the result to six hex
                    // digits, so 255 becomes #0000FF.
                    model.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    retValue.Add(model);
                }
            }
            return retValue;
        }
        public List<EmployeeDashboardModel> GetBirthDatesEmployees(DashboardModelSearch search)
        {
            using (IDbConnection connection = new SqlConnection(ConnectionString))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("select EmployeeCode, emp.Name ,emp.Arabic_Name ,emp.BirthDate,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName ");
                sql.AppendLine("from Employees as emp ");
                sql.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode ");
                sql.AppendLine("where ((MONTH(emp.BirthDate) * 100 + DAY(emp.BirthDate)) between (@fromMonths * 100 + @fromDays) and (@toMonths * 100 + @toDays) or (@fromMonths * 100 + @fromDays > @toMonths * 100 + @toDays and (MONTH(emp.BirthDate) * 100 + DAY(emp.BirthDate) >= @fromMonths * 100 + @fromDays or MONTH(emp.BirthDate) * 100 + DAY(emp.BirthDate) <= @toMonths * 100 + @toDays))) ");
                sql.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sql.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                var data = connection.Query<EmployeeDashboardModel>(sql.ToString(), new
                {
                    langCode = (int)LanguageId,
                    sectioncodes = search.SectionCodes,
                    fromDays = search.FromDate.Day,
                    toDays = search.ToDate.Day,
                    fromMonths = search.FromDate.Month,
                    toMonths = search.ToDate.Month,
                    empCodes = search.EmployeeCodes
                }).ToList();
                return data;
            }
        }

    }
}
