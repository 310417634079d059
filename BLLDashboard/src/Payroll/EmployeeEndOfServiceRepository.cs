/*
 * Builds the end-of-service dashboard data: employees whose age in the searched year equals a
 * configured age, counted by birth month for a chart and listed one by one for details. Both
 * queries read that age from the DashAgeEndOfService config parameter, take age as the searched
 * year minus the birth year, and keep only rows whose section and employee codes appear in the
 * comma-separated lists given to dbo.f_split. The chart path turns each month bucket into a share,
 * a random colour and a localized month name.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.Base.Resources;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Payroll
{
    public class EmployeeEndOfServiceRepository : BaseRepository
    {
        public EmployeeEndOfServiceRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        public List<ChartModel> GetEmployeeEndOfService(DashboardModelSearch search)
        {
            // Read on every call; Convert.ToInt32 throws if the stored value is not an integer
            // string, which fails the whole chart.
            var EndOfService = Convert.ToInt32(new ConfigParameterRepository(ConnectionString, LanguageId).GetById("DashAgeEndOfService").ConfigValue);

            List<ChartModel> lstChartModel = new List<ChartModel>();
            // This connection is opened from the connection string passed to the constructor,
            // like the details query below.
            using (IDbConnection conn = new SqlConnection(ConnectionString))
            {
                StringBuilder Sp = new StringBuilder();
                Sp.AppendLine("select ");
                Sp.AppendLine("count (EmployeeCode) as count , MONTH(BirthDate) as categoryCode ");
                Sp.AppendLine("from Employees ");
                // Age counts calendar years only: with a configured age of 60, anyone born 60
                // years before @Year matches, whatever their birthday.
                Sp.AppendLine("where (@Year-Year(BirthDate)) = @AgeEndOfService ");
                Sp.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                // Both IN filters must hold, so an employee counts only if their section and their
                // own code are both listed.
                Sp.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                Sp.AppendLine("group by MONTH(BirthDate) ");
                var chartModels = conn.Query<ChartModel>(Sp.ToString(), new { Year = search.Year, sectioncodes = search.SectionCodes, AgeEndOfService = EndOfService, empCodes = search.EmployeeCodes }).ToList();

                // With no rows the loop below never runs, so a zero total is never divided by.
                var total = chartModels.Sum(p => p.count);
                Random random = new Random();

                foreach (var item in chartModels)
                {
                    item.value = Math.Round(item.count / total, 2);
                    // random.Next(0x1000000) yields 0 to 0xFFFFFF, printed as six hex digits, e.g.
                    // 255 becomes #0000FF; colours change on every call.
                    item.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    // categoryCode holds MONTH(BirthDate), so int.Parse turns it back into a month
                    // number for the name; FieldCode keeps that raw number beside the display
                    // name.
                    item.category = GetMonthName(int.Parse(item.categoryCode));
                    item.FieldCode = item.categoryCode;
                    lstChartModel.Add(item);
                }
            }
            return lstChartModel;
        }

        /// <summary>
        /// Maps 1 to 11 to CommonRes month names; 12 and any other value fall to the default and
        /// return December.
        /// </summary>
        private string GetMonthName(int MonthNumber)
        {
            switch (MonthNumber)
            {
                case 1:
                    return CommonRes.January;
                case 2:
                    return CommonRes.February;
                case 3:
                    return CommonRes.March;
                case 4:
                    return CommonRes.April;
                case 5:
                    return CommonRes.May;
                case 6:
                    return CommonRes.June;
                case 7:
                    return CommonRes.July;
                case 8:
                    return CommonRes.August;
                case 9:
                    return CommonRes.September;
                case 10:
                    return CommonRes.October;
                case 11:
                    return CommonRes.November;
                default:
                    return CommonRes.December;
            }
        }

        public List<EmployeeEndOfServiceModel> GetEmployeeEndOfServiceDetails(DashboardModelSearch search)
        {
            var EndOfService = Convert.ToInt32(new ConfigParameterRepository(ConnectionString, LanguageId).GetById("DashAgeEndOfService").ConfigValue);

            List<EmployeeEndOfServiceModel> lstEmployeeEndOfServiceModel = new List<EmployeeEndOfServiceModel>();
            using (IDbConnection conn = new SqlConnection(ConnectionString))
            {
                StringBuilder Sp = new StringBuilder();
                Sp.AppendLine("select ");
                // A @langCode of 1 selects the section's Arabic_Name, any other language its Name.
                Sp.AppendLine("EmployeeCode ,BirthDate,emp.Name,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName ");
                Sp.AppendLine("from Employees as emp ");
                // The inner join drops employees with no matching Sections row.
                Sp.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                // @Month narrows the chart's age filter to one birth month, the same buckets
                // GetEmployeeEndOfService groups by.
                Sp.AppendLine("where (@Year - Year(BirthDate)) = @AgeEndOfService and MONTH(BirthDate) = @Month ");
                Sp.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                Sp.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                var lst = conn.Query<EmployeeEndOfServiceModel>(Sp.ToString(), new { langCode = (int)LanguageId, sectioncodes = search.SectionCodes, Year = search.Year, Month = search.Month, AgeEndOfService = EndOfService, empCodes = search.EmployeeCodes }).ToList();
                lstEmployeeEndOfServiceModel.AddRange(lst);
            }
            return lstEmployeeEndOfServiceModel;
        }
    }
}
