/*
 * Supplies the monthly loans dashboard from installment detail rows of the searched year, leaving
 * out manual payments and non-positive amounts and filtering by the employee's section and two
 * employee code lists. GetMonthlyLoansStatistics sums amounts per period and turns each period
 * into a chart slice with its share, a random colour and a localized month name from GetMonthName.
 * GetMonthlyLoansDetails applies the same filters, optionally narrowed to one period, and returns
 * one row per installment plan with paid and unpaid sums.
 */
using BLL.Base;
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
    public class MonthlyLoansRepository : BaseRepository
    {
        public MonthlyLoansRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        public List<ChartModel> GetMonthlyLoansStatistics(DashboardModelSearch search)
        {
            List<ChartModel> lstChartModel = new List<ChartModel>();
            // Uses the constructor's connection string, as the details query does.
            using (IDbConnection conn = new SqlConnection(ConnectionString))
            {
                StringBuilder Sp = new StringBuilder();
                Sp.AppendLine("SELECT");
                // The summed amount is aliased count so it maps onto ChartModel.count; each period
                // becomes one chart bucket.
                Sp.AppendLine("Sum(src.[Amount]) as count, src.[Period] as categoryCode");
                Sp.AppendLine("from [dbo].[InstallmentDetails] src");
                Sp.AppendLine("Inner Join [dbo].[Installment] org on org.Serial = src.LinkSerial");
                Sp.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = org.EmployeeCode");
                // ManualPayment = 0 and Amount > 0 leave out manually paid and zero or negative
                // rows, in both queries alike.
                Sp.AppendLine("where src.[MyYear] = @year and src.ManualPayment = 0 and src.Amount > 0 ");
                Sp.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectionCodes, ',')))");
                Sp.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                // All three IN filters must hold: the section in @sectionCodes and the employee
                // code in both @empCodes and @empCodesFullOption.
                Sp.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                Sp.AppendLine("group by src.[Period]");

                var chartModels = conn.Query<ChartModel>(Sp.ToString(), new { year = search.Year, sectionCodes = search.SectionCodes, empCodes = search.EmployeeCodes, empCodesFullOption = search.EmployeeCodesFullOption }).ToList();
                // If nothing matches, the loop is skipped and total is never used as a divisor.
                var total = chartModels.Sum(p => p.count);
                Random random = new Random();

                foreach (var item in chartModels)
                {
                    // Share of the yearly sum for this period, rounded to two decimals.
                    item.value = Math.Round(item.count / total, 2);
                    // random.Next(0x1000000) gives 0 to 0xFFFFFF, written as six hex digits after
                    // '#', so colours differ between calls.
                    item.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    // Period is read back as a month number; values outside 1 to 11 are named
                    // December by GetMonthName.
                    item.category = GetMonthName(Convert.ToInt32(item.categoryCode));
                    lstChartModel.Add(item);
                }
            }
            return lstChartModel;
        }

        /// <summary>
        /// Any value other than 1 to 11, including 12, 0 or negative numbers, hits the default and
        /// returns December.
        /// </summary>
        private static string GetMonthName(int monthNumber)
        {
            switch (monthNumber)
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

        public List<MonthlyLoansModel> GetMonthlyLoansDetails(DashboardModelSearch search)
        {
            List<MonthlyLoansModel> lstMonthlyLoansModel = new List<MonthlyLoansModel>();
            using (IDbConnection conn = new SqlConnection(ConnectionString))
            {
                StringBuilder Sp = new StringBuilder();
                Sp.AppendLine("SELECT");
                Sp.AppendLine("emp.EmployeeCode,");
                Sp.AppendLine("emp.Name,");
                Sp.AppendLine("emp.Arabic_Name,");
                // Amount and NotPaid sum the matching detail rows of one plan; Total comes
                // unchanged from its Installment row.
                Sp.AppendLine("Sum(src.[Amount]) as Amount,");
                Sp.AppendLine("src.Closed,");
                Sp.AppendLine("org.[Total],");
                Sp.AppendLine("Sum(src.[Remnant]) as NotPaid");
                Sp.AppendLine("from [dbo].[InstallmentDetails] src");
                Sp.AppendLine("Inner Join [dbo].[Installment] org on org.Serial = src.LinkSerial");
                Sp.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = org.EmployeeCode");
                Sp.AppendLine("where src.[MyYear] = @year");
                Sp.AppendLine(" and src.ManualPayment = 0 and src.Amount > 0");
                // A null search.Month removes the period filter and returns the whole year;
                // otherwise only that period's rows count.
                Sp.AppendLine(" and (@period is null or src.Period = @period)");
                Sp.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectionCodes, ',')))");
                Sp.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                Sp.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                // Grouping by LinkSerial gives one row per installment plan; because Closed is
                // also grouped, a plan whose rows differ in Closed comes back as two rows.
                Sp.AppendLine("group by src.[LinkSerial], emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.Closed, org.[Total]");
                var lst = conn.Query<MonthlyLoansModel>(Sp.ToString(), new
                {
                    sectionCodes = search.SectionCodes,
                    period = search.Month,
                    year = search.Year,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }).ToList();
                lstMonthlyLoansModel.AddRange(lst);
            }
            return lstMonthlyLoansModel;
        }
    }
}
