/*
 * Builds a budget-versus-actual comparison, per budget item and per month, for one budget head,
 * one year and a comma-separated list of months. GetBudgetCompareByItem drives the work: it loads
 * planned amounts, adds actual costs and then salary amounts onto those planned rows, and folds
 * each item's rows into one report model with up to three month slots. Salary figures come from
 * per-period tables whose names are built from the year and month. The three switch helpers pick
 * the table, alias and column from the salary compare type. Each query method opens its own
 * SqlConnection from the base repository's connection string.
 */
using BLL.Base;
using Dapper;
using Models.Base.Resources;
using Models.Dashboard.Budget;
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Budget
{
    public class BudgetReportRepository : BaseRepository
    {
        /// <summary>
        /// These two values are the only compare types the salary helpers map to a table, alias and
        /// amount column; any other value, null included, maps to empty strings.
        /// </summary>
        private const int CompareTypeCostCalculations = 12048;
        private const int CompareTypeManagementPayroll = 12049;

        public BudgetReportRepository(string connectionString, Models.Base.Languages languageId) :
            base(connectionString, languageId)
        {
        }

        /// <summary>
        /// Returns one model per distinct budget item found in the planned data, so items with
        /// actual cost or salary but no planned row never appear. Any exception is caught and the
        /// rows built so far are returned, which can be an empty list.
        /// </summary>
        public List<BudgetCompareByItemReportModel> GetBudgetCompareByItem(int pBudgetHeadCode, int pYear, string pMonths, int? compareSalaryType)
        {
            List<BudgetDashboardModel> budgetPlannedAmount = new List<BudgetDashboardModel>();
            List<BudgetCompareByItemReportModel> result = new List<BudgetCompareByItemReportModel>();
            try
            {
                // Planned rows are the base of the report; the actual cost and salary steps below
                // only add onto them, so this query must run first.
                budgetPlannedAmount = this.GetBudgetPlannedAmountByItem(pBudgetHeadCode, pYear, pMonths);
                List<BudgetDashboardModel> actualCost = this.GetActualCostByItem(pBudgetHeadCode, pYear, pMonths);

                if (actualCost.Any())
                {
                    // Each planned row gains the actual cost of the first row with the same year,
                    // month and item, or 0 when there is none. The cost query groups by those
                    // three keys, so there is at most one match.
                    budgetPlannedAmount.ForEach(delegate (BudgetDashboardModel p)
                    {
                        p.ActualAMount += (actualCost.FirstOrDefault(x => x.Year == p.Year
                                                                         && x.Month == p.Month
                                                                         && x.BudgetItemCode == p.BudgetItemCode)
                                                    ?.ActualAMount ?? 0);
                    });
                }

                List<BudgetDashboardModel> salaries = this.GetSalariesByItem(pBudgetHeadCode, pYear, pMonths, compareSalaryType);

                if (salaries.Any())
                {
                    // Salary amounts are added on top of the actual cost from the step above, so
                    // ActualAMount ends up as cost plus salary for that item and month.
                    budgetPlannedAmount.ForEach(delegate (BudgetDashboardModel p)
                    {
                        p.ActualAMount += (salaries.FirstOrDefault(x => x.Year == p.Year
                                                                           && x.Month == p.Month
                                                                           && x.BudgetItemCode == p.BudgetItemCode)
                                                    ?.ActualAMount ?? 0);
                    });
                }

                if (budgetPlannedAmount.Count > 0)
                {
                    // Grouping keeps the planned query's ordering, so each item's rows come out by
                    // year and then month.
                    var items = budgetPlannedAmount.Select(p => p.BudgetItemCode).ToList().Distinct();
                    foreach (var budgetItemCode in items)
                    {
                        var list = budgetPlannedAmount.Where(p => p.BudgetItemCode == budgetItemCode).ToList();
                        BudgetCompareByItemReportModel model = new BudgetCompareByItemReportModel();
                        model.CategoryNameAR = list[0].CategoryNameAR;
                        model.CategoryNameEN = list[0].CategoryNameEN;
                        model.ElementEN = list[0].ElementEN;
                        model.ElementAR = list[0].ElementAR;

                        // Only the first three rows of an item fill slots 1 to 3, and any later
                        // rows are ignored. For example, with pMonths "1,2,3,4" an item with four
                        // monthly rows shows January, February and March only. An item missing a
                        // month shifts the later months into earlier slots.
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (i == 0)
                            {
                                model.Month1 = GetMonthName(list[i].Month);
                                model.PlannedAmount1 = list[i].PlannedAmount;
                                model.ActualAMount1 = list[i].ActualAMount;
                                // The difference is planned minus actual, rounded to 3 decimals.
                                // For example, 100 planned and 40.1234 actual gives 59.8766, which
                                // rounds to 59.877.
                                model.Diff1 = Math.Round(list[i].PlannedAmount - list[i].ActualAMount, 3);
                            }
                            if (i == 1)
                            {
                                model.Month2 = GetMonthName(list[i].Month);
                                model.PlannedAmount2 = list[i].PlannedAmount;
                                model.ActualAMount2 = list[i].ActualAMount;
                                model.Diff2 = Math.Round(list[i].PlannedAmount - list[i].ActualAMount, 3);
                            }
                            if (i == 2)
                            {
                                model.Month3 = GetMonthName(list[i].Month);
                                model.PlannedAmount3 = list[i].PlannedAmount;
                                model.ActualAMount3 = list[i].ActualAMount;
                                model.Diff3 = Math.Round(list[i].PlannedAmount - list[i].ActualAMount, 3);
                            }
                        }

                        result.Add(model);
                    }
                }

                // Employee counts go only on the first result row, one count per month in
                // positional order. An empty result, or fewer than three counts, throws here;
                // counts already assigned stay, and the result is returned without the rest.
                try
                {
                    List<int> list = this.GetActualSalaries(pYear, pMonths);
                    result[0].EmployeeCount1 = list[0];
                    result[0].EmployeeCount2 = list[1];
                    result[0].EmployeeCount3 = list[2];
                }
                catch (Exception)
                {
                    return result;
                }

                return result;
            }
            catch (Exception)
            {
                // Any failure in the steps above, including the database queries, ends up here and
                // returns whatever result holds at that moment.
                return result;
            }
        }

        /// <summary>
        /// Maps 1 to 11 to the localized month names from CommonRes. Every other value, such as 0
        /// or 13, falls through to December.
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

        /// <summary>
        /// Sums NewAmount per year, month and item and carries the item and category names in both
        /// languages. The ORDER BY sets the row order that the month slots above rely on.
        /// </summary>
        private List<BudgetDashboardModel> GetBudgetPlannedAmountByItem(int pBudgetHeadCode, int pYear, string pMonths)
        {
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                var sql = new StringBuilder();
                sql.AppendLine("SELECT Year, Month, SUM(NewAmount)PlannedAmount ,Arabic_Name as ElementAR,Name as ElementEN,CategoryNameAR,CategoryNameEN,BudgetItemCode");
                sql.AppendLine("FROM [Budget].[PreDashboardBudget]");
                // The whole comma-separated month list goes to dbo.f_split as one parameter, so a
                // single query covers all requested months.
                sql.AppendLine(
                    "WHERE BudgetHeadCode=@budgetHeadCode  AND Year=@year AND Month in (SELECT val FROM [dbo].[f_split](@months,','))");
                sql.AppendLine("GROUP BY Year, Month,BudgetItemCode,Arabic_Name ,Name ,CategoryNameAR,CategoryNameEN");
                sql.AppendLine("ORDER BY Year, Month,BudgetItemCode,Arabic_Name ,Name ,CategoryNameAR,CategoryNameEN");
                return connection.Query<BudgetDashboardModel>(sql.ToString(),
                    new {budgetHeadCode = pBudgetHeadCode, year = pYear, months = pMonths}).ToList();
            }
        }

        /// <summary>
        /// Sums Amount per cost year, month and item, aliased to Year, Month and ActualAmount so
        /// Dapper maps the rows onto the same model as the planned rows.
        /// </summary>
        private List<BudgetDashboardModel> GetActualCostByItem(int pBudgetHeadCode, int pYear, string pMonths)
        {
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                var sql = new StringBuilder();
                sql.AppendLine(
                    "SELECT [CostYear] Year, [CostMonth] Month, SUM(Amount)ActualAmount ,BudgetItemCode FROM [Budget].[PreDashboardActualCost]");
                sql.AppendLine(
                    "WHERE BudgetHeadCode=@budgetHeadCode AND  [CostYear]=@year AND [CostMonth] in (SELECT val FROM [dbo].[f_split](@months,','))");
                sql.AppendLine("GROUP BY [CostYear], [CostMonth],BudgetItemCode");
                sql.AppendLine("ORDER BY [CostYear], [CostMonth],BudgetItemCode");
                return connection.Query<BudgetDashboardModel>(sql.ToString(),
                    new {budgetHeadCode = pBudgetHeadCode, year = pYear, months = pMonths}).ToList();
            }
        }

        /// <summary>
        /// Runs one query per month, because each month reads its own salary table. Results from
        /// all months are concatenated, and a month whose query throws adds nothing.
        /// </summary>
        private List<BudgetDashboardModel> GetSalariesByItem(int pBudgetHeadCode, int pYear, string pMonths, int? compareSalaryType)
        {
            List<BudgetDashboardModel> list = new List<BudgetDashboardModel>();
            var monthsArray = pMonths.Split(',');
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                foreach (var month in monthsArray)
                {
                    try
                    {
                        int monthNumber;
                        // Entries that do not parse as integers are skipped. The string itself,
                        // not monthNumber, is what goes into the SQL text below.
                        if (!int.TryParse(month, out monthNumber))
                        {
                            continue;
                        }

                        var sql = new StringBuilder();
                        // The outer query sums the salary amount per year, month and item over the
                        // inner rows. ISNULL gives 0 for items whose bands matched no salary row
                        // in the LEFT JOIN.
                        sql.AppendLine("SELECT Year, Month, ISNULL(SUM("+ GetSalaryTableAliasName(compareSalaryType)+ "."+GetAmountColumnName(compareSalaryType)+"),0) ActualAmount,"+ GetSalaryTableAliasName(compareSalaryType)+".BudgetItemCode FROM (");
                        sql.AppendLine($"SELECT BI.BudgetHeadCode, BI.BudgetItemCode, BI.Arabic_Name, BI.Name,ItemBands.val Band,{pYear} Year, {month.ToString(2)} Month, {GetSalaryTableAliasName(compareSalaryType)}.{GetAmountColumnName(compareSalaryType)}, {GetSalaryTableAliasName(compareSalaryType)}.EmployeeCode FROM [Budget].[BudgetHeads] BH");
                        // Only items whose CompareType is 2 take part. Each such item's
                        // CompareValue is split into band codes, giving one row per band.
                        sql.AppendLine("INNER JOIN [Budget].[BudgetItems] BI ON BI.BudgetHeadCode=BH.BudgetHeadCode AND BI.CompareType=2 -- CompareTypeSalaryBand");
                        sql.AppendLine("CROSS APPLY dbo.f_split(BI.CompareValue,',') AS ItemBands");
                        // The salary table name is the type's table name followed by the year and
                        // the month text passed through the imported ToString(2) extension, so
                        // each month reads a different table.
                        sql.AppendLine($"LEFT JOIN [dbo].[{GetSalaryTableName(compareSalaryType)}{pYear}{month.ToString(2)}] {GetSalaryTableAliasName(compareSalaryType)} ON ItemBands.val={GetSalaryTableAliasName(compareSalaryType)}.BandCode");
                        sql.AppendLine("WHERE BH.BudgetHeadCode=@budgetHeadCode ");
                        sql.AppendLine($") {GetSalaryTableAliasName(compareSalaryType)}");
                        sql.AppendLine($"GROUP BY {GetSalaryTableAliasName(compareSalaryType)}.Year, {GetSalaryTableAliasName(compareSalaryType)}.Month,{GetSalaryTableAliasName(compareSalaryType)}.BudgetItemCode");
                        sql.AppendLine($"ORDER BY {GetSalaryTableAliasName(compareSalaryType)}.Year, {GetSalaryTableAliasName(compareSalaryType)}.Month,{GetSalaryTableAliasName(compareSalaryType)}.BudgetItemCode");

                        // Only @budgetHeadCode is referenced in this SQL; the year and month are
                        // already written into the text.
                        var count = connection.Query<BudgetDashboardModel>(sql.ToString(),
                            new { budgetHeadCode = pBudgetHeadCode, year = pYear, months = pMonths }).ToList();

                        list.AddRange(count);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// The amount column summed in the salary query, chosen by compare type.
        /// </summary>
        private static string GetAmountColumnName(int? compareSalaryType)
        {
            switch (compareSalaryType)
            {
                case CompareTypeCostCalculations: return "LineValue";
                case CompareTypeManagementPayroll: return "Amount";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The salary table name prefix, to which the year and month are appended.
        /// </summary>
        private static string GetSalaryTableName(int? compareSalaryType)
        {
            switch (compareSalaryType)
            {
                case CompareTypeCostCalculations: return "Results";
                case CompareTypeManagementPayroll: return "X_Salary_Details";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The alias used for both the joined salary table and the derived table in the outer
        /// query.
        /// </summary>
        private static string GetSalaryTableAliasName(int? compareSalaryType)
        {
            switch (compareSalaryType)
            {
                case CompareTypeCostCalculations: return "Results";
                case CompareTypeManagementPayroll: return "xSalDetails";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Returns one active-employee count per parsed month whose query succeeded, in the order
        /// of pMonths. A month that fails or is skipped shifts the later counts forward.
        /// </summary>
        private List<int> GetActualSalaries(int pYear, string pMonths)
        {
            List<int> list = new List<int>();
            var monthsArray = pMonths.Split(',');
            using (var connection = new SqlConnection(this.ConnectionString))
            {
                foreach (var month in monthsArray)
                {
                    try
                    {
                        int monthNumber;
                        if (!int.TryParse(month, out monthNumber))
                        {
                            continue;
                        }

                        var sql = new StringBuilder();
                        sql.AppendLine("select");
                        sql.AppendLine("COUNT(EmployeeCode) as EmployeeCount");
                        // Each month counts rows in its own employee table, named from the year
                        // and the month text passed through ToString(2).
                        sql.AppendLine("from X_Employees" + pYear.ToString() + $"{month.ToString(2)}  as Emp");
                        sql.AppendLine("where  Active=1");

                        var count = connection.Query<int>(sql.ToString()).ToList();

                        // COUNT returns a single row, so each successful month adds exactly one
                        // entry.
                        list.AddRange(count);
                    }
                    catch (Exception)
                    {
                    }
                }

                return list;
            }
        }
    }
}
