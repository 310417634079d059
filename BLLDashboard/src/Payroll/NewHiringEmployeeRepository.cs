/*
 * Supplies dashboard hiring and leaving data from the Employees table: a month-by-month summary
 * for one year, and the employee lists for a chosen month. GetNewHiringEmployees runs two grouped
 * queries, counting hires by month of HiringDate and departures by month of ResignationDate. It
 * merges them into one row per month that has any activity, named through GetMonthName. The two
 * detail methods list the employees hired, or with a resignation date, in a given month and year.
 * Every query uses this repository's connection string and the same section and employee-code
 * filters split by dbo.f_split.
 */
namespace BLL.Dashboard.Payroll
{
    #region Namespaces
    using System.Linq;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using Dapper;
    using System.Text;
    using BLL.Base;
    using BLL.Base.Utilities;
    using Models.Base;
    using Models.ERP;
    using BLL.Common;
    using Models.Dashboard.Payroll;
    using Models.Dashboard;
    #endregion
    public class NewHiringEmployeeRepository : BaseRepository
    {
        #region constructors
        public NewHiringEmployeeRepository(string connectionString, Languages languageId)
         : base(connectionString, languageId)
        { }
        #endregion
        #region New Hiring Employee

        /// <summary>
        /// الموظفين الجدد
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<EmployeeHiringResignationModel> GetNewHiringEmployees(Models.Dashboard.DashboardModelSearch search)
        {
            var finallist = new List<EmployeeHiringResignationModel>();
            using (var db = new SqlConnection(this.ConnectionString))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("select");
                // categoryCode holds the month number from 1 to 12, and count holds the hires in
                // that month.
                sb.AppendLine("Count(EmployeeCode) as count, MONTH(HiringDate) as categoryCode");
                sb.AppendLine("from dbo.Employees");
                // Employees without a HiringDate drop out, because Year(NULL) = @Year is never
                // true.
                sb.AppendLine("where Year(HiringDate) = @Year ");
                sb.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                sb.AppendLine("group by MONTH(HiringDate)");
                var newHiringEmployeeList = db.Query<ChartModel>(sb.ToString(), new
                {
                    Year = search.Year,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }, commandType: System.Data.CommandType.Text).ToList();

                var sbResignations = new StringBuilder();
                sbResignations.AppendLine("select");
                sbResignations.AppendLine("Count(EmployeeCode) as count, MONTH(ResignationDate) as categoryCode");
                sbResignations.AppendLine("from dbo.Employees");
                // The departure condition depends on CountryCode. "SA" keeps any HRStatusCode
                // other than 1; every other country keeps Active 0 or 3, the two codes the salary
                // statistics count as resignations.
                sbResignations.AppendLine(search.CountryCode == "SA" ? "where HRStatusCode!=1 and Year(ResignationDate) = @Year " : "where Active IN(0, 3) and Year(ResignationDate) = @Year ");
                sbResignations.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sbResignations.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sbResignations.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                sbResignations.AppendLine("group by MONTH(ResignationDate)");

                var EmployeeResignations = db.Query<ChartModel>(sbResignations.ToString(), new
                {
                    Year = search.Year,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }, commandType: System.Data.CommandType.Text).ToList();

                // Walks months 1 to 12, so the result is in month order, and keeps a month only if
                // it has hires or departures. Example: 4 hires and 1 departure in March with
                // nothing in April gives a March row of 4 and 1 and no April row.
                for (int i = 1; i <= 12; i++)
                {
                    // Months are matched by comparing categoryCode with the month number as text.
                    // A month missing from one query falls back to a new ChartModel, so a month
                    // present in only one query still yields a row.
                    var hiringEmployee = newHiringEmployeeList.FirstOrDefault(p => p.categoryCode == i.ToString()) ?? new ChartModel();
                    var resignationsModel = EmployeeResignations.FirstOrDefault(p => p.categoryCode == i.ToString()) ?? new ChartModel();
                    if (hiringEmployee.count > 0 || resignationsModel.count > 0)
                    {
                        // Year is narrowed to short and Period to byte, and both counts are cast
                        // to int.
                        var model = new EmployeeHiringResignationModel
                        {
                            Year = (short)search.Year,
                            Period = (byte)i,
                            MonthName = GetMonthName(i),
                            HiringCount = (int)hiringEmployee.count,
                            ResignationsCount = (int)resignationsModel.count,
                        };
                        finallist.Add(model);
                    }
                }
            }
            return finallist;
        }

        /// <summary>
        /// Maps 1 to 11 to the localized month names, and every other value, 12 included, returns
        /// December. The caller passes only 1 to 12.
        /// </summary>
        private static string GetMonthName(int monthNumber)
        {
            switch (monthNumber)
            {
                case 1: return Models.Base.Resources.CommonRes.January;
                case 2: return Models.Base.Resources.CommonRes.February;
                case 3: return Models.Base.Resources.CommonRes.March;
                case 4: return Models.Base.Resources.CommonRes.April;
                case 5: return Models.Base.Resources.CommonRes.May;
                case 6: return Models.Base.Resources.CommonRes.June;
                case 7: return Models.Base.Resources.CommonRes.July;
                case 8: return Models.Base.Resources.CommonRes.August;
                case 9: return Models.Base.Resources.CommonRes.September;
                case 10: return Models.Base.Resources.CommonRes.October;
                case 11: return Models.Base.Resources.CommonRes.November;
                default: return Models.Base.Resources.CommonRes.December;
            }
        }

        /// <summary>
        /// بيانات الموظفين الجدد
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<NewHiringEmployeeModel> GetNewHiringEmployeeDetails(Models.Dashboard.DashboardModelSearch search)
        {
            var finallist = new List<Models.Dashboard.Payroll.NewHiringEmployeeModel>();

            // Uses this repository's connection string, as the count query does.
            using (var db = new SqlConnection(this.ConnectionString))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select ");
                sb.AppendLine("EmployeeCode ,HiringDate,emp.Name,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName ");
                sb.AppendLine("from Employees as emp");
                sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                // Selects by month and year of HiringDate, matching one month of
                // GetNewHiringEmployees. The inner join to Sections drops employees whose section
                // has no Sections row.
                sb.AppendLine("where MONTH(HiringDate)=@Month and Year(HiringDate)=@Year ");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                // langCode 1 returns the section's Arabic_Name, and Dapper maps the columns to
                // NewHiringEmployeeModel by name.
                var result = db.Query<NewHiringEmployeeModel>(sb.ToString(), new
                {
                    langCode = (int)LanguageId,
                    sectioncodes = search.SectionCodes,
                    Year = search.Year,
                    Month = search.Month,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }, commandType: System.Data.CommandType.Text).ToList();
                finallist.AddRange(result);
            }
            return finallist;
        }

        /// <summary>
        /// بيانات حالات الخروج من العمل
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<NewHiringEmployeeModel> GetResignationsEmployeeDetails(Models.Dashboard.DashboardModelSearch search)
        {
            var finallist = new List<Models.Dashboard.Payroll.NewHiringEmployeeModel>();

            using (var db = new SqlConnection(this.ConnectionString))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select");
                sb.AppendLine("EmployeeCode, ResignationDate, emp.Name, emp.Arabic_Name, case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end as SectionName");
                sb.AppendLine("from Employees as emp");
                sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                // Selects by ResignationDate month and year alone, with no Active or HRStatusCode
                // condition, and returns the resignation date in place of the hiring date.
                sb.AppendLine("where MONTH(ResignationDate) = @Month and Year(ResignationDate) = @Year ");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                var result = db.Query<NewHiringEmployeeModel>(sb.ToString(), new
                {
                    langCode = (int)LanguageId,
                    sectioncodes = search.SectionCodes,
                    Year = search.Year,
                    Month = search.Month,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }, commandType: System.Data.CommandType.Text).ToList();
                finallist.AddRange(result);
            }
            return finallist;
        }

        #endregion
    }
}
