/*
 * Builds payroll dashboard data from SQL Server with Dapper. It produces a four-slice chart of
 * employees paid in a month, split by employment status, the employee list behind each slice, and
 * promotion percentages per department and per promotion. Salary queries read a per-year table
 * whose name is "ResultNet" plus the search year, joined to Employees. Every query narrows rows by
 * the same three comma-separated lists split through dbo.f_split. The public chart method calls
 * four private count methods and turns their counts into shares. The hired count and the hired
 * details both take their date window from DtBeginDate, which combines a configuration day with
 * the current date.
 */
namespace BLL.Dashboard.Payroll
{
    #region Namespaces
    using System;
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

    /// <summary>
    /// Derives from BaseRepository, which supplies ConnectionString and LanguageId. LanguageId
    /// picks the localized name columns in the queries. ConnectionString is used here only to read
    /// the window setting; every query method opens and disposes its own connection from
    /// CommonFunctions.GetConnectionStringByConfig().
    /// </summary>
    public class EmployeeSalaryStatisticsRepository : BaseRepository
    {
        #region constructors
        public EmployeeSalaryStatisticsRepository(string connectionString, Languages languageId)
         : base(connectionString, languageId)
        { }
        #endregion

        #region EmployeeSalary

        /// <summary>
        /// عدد الموظفين الفعالين الراتب
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        private int GetActiveEmployeesForSalary(Models.Dashboard.DashboardModelSearch search)
        {
            int iCount = 0;
            StringBuilder sb = new StringBuilder();
            // The table name comes from the year, so Year 2024 reads ResultNet2024; within it,
            // Period is matched against the search month.
            string strYear = "ResultNet" + search.Year;
            using (var db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                // Counts result rows, so an employee with more than one row for the period adds
                // one per row.
                sb.AppendLine("select count(ResultNet.EmployeeCode) ");
                sb.AppendLine("from " + strYear + " as ResultNet ");
                sb.AppendLine("Inner Join [dbo].[Employees] emp on ResultNet.EmployeeCode = emp.EmployeeCode");
                // Active=1 marks counted active employees. The sibling counts use 3 and 0 for the
                // two resignation kinds, and the details query uses the same codes.
                sb.AppendLine("where ResultNet.Period=@Month and emp.Active=1 ");
                // The three filters are combined with AND. A row counts only when the employee's
                // section is in SectionCodes and the employee code is in both EmployeeCodes and
                // EmployeeCodesFullOption.
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                // A COUNT query returns a single row, so FirstOrDefault yields the count itself.
                iCount = db.Query<int>(sb.ToString(), new
                {
                    Month = search.Month,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }).FirstOrDefault();
            }
            return iCount;
        }

        /// <summary>
        /// عدد الموظفين باستقالة بدون تأديب يتقاضون الراتب
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        private int GetResignationWithOutAdjustmentEmployeesSalary(Models.Dashboard.DashboardModelSearch search)
        {
            int iCount = 0;
            StringBuilder sb = new StringBuilder();
            string strYear = "ResultNet" + search.Year;
            using (var db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                sb.AppendLine("select count(ResultNet.EmployeeCode) ");
                sb.AppendLine("from " + strYear + " as ResultNet ");
                sb.AppendLine("Inner Join [dbo].[Employees] emp on ResultNet.EmployeeCode = emp.EmployeeCode");
                // Active=3 is the set reported here. Status 3 in GetStatusEmployeesSalaryDetials
                // lists the same set, and the chart shows it under FieldCode 3.
                sb.AppendLine("where ResultNet.Period=@Month and emp.Active=3 ");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                iCount = db.Query<int>(sb.ToString(), new
                {
                    Month = search.Month,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }).FirstOrDefault();
            }
            return iCount;
        }

        /// <summary>
        /// عدد الموظفين باستقالة مع تأديب يتقاضون الراتب
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        private int GetResignationWithAdjustmentEmployeesSalary(Models.Dashboard.DashboardModelSearch search)
        {
            int iCount = 0;
            StringBuilder sb = new StringBuilder();
            string strYear = "ResultNet" + search.Year;
            using (var db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                sb.AppendLine("select count(ResultNet.EmployeeCode) ");
                sb.AppendLine("from " + strYear + " as ResultNet ");
                sb.AppendLine("Inner Join [dbo].[Employees] emp on ResultNet.EmployeeCode = emp.EmployeeCode");
                // Active=0 is counted here; chart FieldCode 4 and details status 4 use the same
                // condition.
                sb.AppendLine("where ResultNet.Period=@Month and emp.Active=0 ");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                iCount = db.Query<int>(sb.ToString(), new
                {
                    Month = search.Month,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }).FirstOrDefault();
            }
            return iCount;
        }

        /// <summary>
        ///  عدد الموظفين الجدد الذين يتقاضو الراتب في الشهري                
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        private int GetHiredEmployeesForSalary(Models.Dashboard.DashboardModelSearch search)
        {
            DateTime dtEndDate;
            // The window comes from DtBeginDate, not from search.Month or search.Year, so it moves
            // with today's date.
            DateTime dtBeginDate = DtBeginDate(out dtEndDate);
            DateTime fromDate = dtBeginDate.Date;
            DateTime toDate = dtEndDate.Date;

            int iCount = 0;
            StringBuilder sb = new StringBuilder();
            string strYear = "ResultNet" + search.Year;
            using (var db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                sb.AppendLine("select count(ResultNet.EmployeeCode) ");
                sb.AppendLine("from " + strYear + " as ResultNet ");
                sb.AppendLine("Inner Join [dbo].[Employees] emp on ResultNet.EmployeeCode = emp.EmployeeCode");
                // BETWEEN includes both ends, so with a 25 Feb to 25 Mar window a hire on either
                // day counts. The employee also needs a result row whose Period equals the search
                // month.
                sb.AppendLine("where ResultNet.Period=@Month and (HiringDate between @BeginDate and @EndDate) ");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                iCount = db.Query<int>(sb.ToString(), new
                {
                    BeginDate = fromDate,
                    EndDate = toDate,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption,
                    Month = search.Month
                }).FirstOrDefault();
            }
            return iCount;
        }

        /// <summary>
        /// Returns the start of the current transaction window and passes its end, one month later,
        /// through the out parameter. The window starts on the configured WFStartPeriodTransaction
        /// day; if that day is still ahead this month, the window began last month. Example:
        /// setting 25 with today 10 March gives 25 Feb to 25 Mar, while setting 5 with today 10
        /// March gives 5 Mar to 5 Apr.
        /// </summary>
        private DateTime DtBeginDate(out DateTime dtEndDate)
        {
            var objRepository = new ConfigParameterRepository(this.ConnectionString, this.LanguageId);
            // The setting must convert to an integer day. A value of 0 or below reaches the else
            // branch, where the DateTime constructor throws.
            int WFStartPeriodTransaction = Convert.ToInt32(objRepository.GetById("WFStartPeriodTransaction").ConfigValue);
            int intNowDay = Convert.ToInt32(System.DateTime.Now.Day);
            DateTime FinalStartDate;
            if (WFStartPeriodTransaction > intNowDay)
            {
                var previousMonth = System.DateTime.Now.AddMonths(-1);
                // When the config day does not exist in that month, e.g. 31 in a 30-day month or
                // above 28 in February, the month's last day is used.
                FinalStartDate = new DateTime(previousMonth.Year, previousMonth.Month, Math.Min(WFStartPeriodTransaction, DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month)));
                // AddMonths lands on the last valid day of the next month, so a start of 31 Jan
                // ends on the last day of February.
                dtEndDate = FinalStartDate.AddMonths(1);
            }
            else
            {
                // No clamping is needed here: this branch runs only when the setting is at most
                // today's day, which always exists in the current month.
                FinalStartDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, WFStartPeriodTransaction);
                dtEndDate = FinalStartDate.AddMonths(1);
            }
            return FinalStartDate;
        }
        /// <summary>
        /// الاحصائيات الراتب الموظفين 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<ChartModel> GetEmployeeSalaryStatistics(Models.Dashboard.DashboardModelSearch search)
        {
            var result = new List<ChartModel>();
            // The four counts run one after another, each on its own connection, and each applies
            // the same section and employee filters.
            var ResignationWithAdjustment = GetResignationWithAdjustmentEmployeesSalary(search);
            var ResignationWithOutAdjustment = GetResignationWithOutAdjustmentEmployeesSalary(search);
            var HiredEmployee = GetHiredEmployeesForSalary(search);
            var ActiveEmployees = GetActiveEmployeesForSalary(search);
            // The sum of the four counts is the denominator for every share below.
            var totalEmployee = ActiveEmployees + HiredEmployee + ResignationWithAdjustment
                + ResignationWithOutAdjustment;
            // With a total of 0, the double divisions below would give NaN, so an empty list is
            // returned instead.
            if (totalEmployee == 0)
            {
                return result;
            }
            // Slices are added in FieldCode order 4, 3, 2, 1, and each value is the count's share
            // rounded to two places. Example: counts 2, 3, 5 and 50 give a total of 60 and values
            // 0.03, 0.05, 0.08 and 0.83. These sum to 0.99, so the shares need not add up to 1.
            result.Add(new ChartModel()
            {
                FieldCode = 4,
                count = ResignationWithAdjustment,
                value = Math.Round((double)ResignationWithAdjustment / (double)totalEmployee, 2),
                color = "#348dc9",
                category = Models.Dashboard.Resources.DashboardRes.MsgResignationWithAdjustment,
            });
            // FieldCode matches EmployeeStausID in GetStatusEmployeesSalaryDetials: status 3 there
            // selects Active=3, as the count behind this slice does.
            result.Add(new ChartModel()
            {
                FieldCode = 3,
                count = ResignationWithOutAdjustment,
                value = Math.Round((double)ResignationWithOutAdjustment / (double)totalEmployee, 2),
                color = "#35509ce6",
                category = Models.Dashboard.Resources.DashboardRes.MsgResignationWithOutAdjustment,
            });
            // FieldCode 2 pairs with details status 2, which applies the same hiring-date window
            // and month.
            result.Add(new ChartModel()
            {
                FieldCode = 2,
                count = HiredEmployee,
                value = Math.Round((double)HiredEmployee / (double)totalEmployee, 2),
                color = "#b93913",
                category = Models.Dashboard.Resources.DashboardRes.MsgHiredEmployeesForSalary,
            });
            // FieldCode 1 pairs with details status 1 and its Active=1 condition.
            result.Add(new ChartModel()
            {
                FieldCode = 1,
                count = ActiveEmployees,
                value = Math.Round((double)ActiveEmployees / (double)totalEmployee, 2),
                color = "#e4a312",
                category = Models.Dashboard.Resources.DashboardRes.MsgActiveEmployeesForSalary,
            });

            return result;
        }

        /// <summary>
        /// بيانات الاحصائيات راتب الموظف الجدد و الموظفين الفعالين والمغادرين 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<EmployeeSalaryStatisticsModel> GetStatusEmployeesSalaryDetials(EmployeeSalaryStatisticsSearch search)
        {
            DateTime dtEndDate;
            // The window is computed for every status, but only the status 2 query references
            // @BeginDate and @EndDate.
            DateTime dtBeginDate = DtBeginDate(out dtEndDate);
            DateTime fromDate = dtBeginDate.Date;
            DateTime toDate = dtEndDate.Date;
            string strYear = "ResultNet" + search.Year;
            using (var db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                var sb = new StringBuilder();
                // EmployeeStausID picks one of four queries that share columns and filters. A
                // value outside 1 to 4 leaves the builder empty and the command text blank.
                if (search.EmployeeStausID == 1)
                {
                    sb.AppendLine("select ");
                    // langCode 1 takes the section's Arabic_Name, and any other language takes
                    // Name. Both employee name columns are returned in every case.
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,ResultNet.TotalSalary ");
                    sb.AppendLine("from " + strYear + " as ResultNet ");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = ResultNet.EmployeeCode");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where ResultNet.Period = @Month and emp.Active = 1 ");
                    sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                }
                else if (search.EmployeeStausID == 2)
                {
                    sb.AppendLine("select ");
                    // Adds HiringDate to the shared columns; statuses 3 and 4 add ResignationDate
                    // instead.
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,ResultNet.TotalSalary ,emp.HiringDate ");
                    sb.AppendLine("from " + strYear + " as ResultNet  ");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = ResultNet.EmployeeCode");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    // Uses the same inclusive window and month condition as
                    // GetHiredEmployeesForSalary.
                    sb.AppendLine("where ResultNet.Period = @Month and emp.HiringDate between @BeginDate and @EndDate ");
                    sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                }
                else if (search.EmployeeStausID == 3)
                {
                    sb.AppendLine("select ");
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,ResultNet.TotalSalary ,emp.ResignationDate ");
                    sb.AppendLine("from " + strYear + " as ResultNet ");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = ResultNet.EmployeeCode");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where ResultNet.Period = @Month and emp.Active=3 ");
                    sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                }
                else if (search.EmployeeStausID == 4)
                {
                    sb.AppendLine("select ");
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,ResultNet.TotalSalary ,emp.ResignationDate ");
                    sb.AppendLine("from " + strYear + " as ResultNet ");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = ResultNet.EmployeeCode");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where ResultNet.Period = @month and emp.Active=0 ");
                    sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                }
                // Dapper maps columns to EmployeeSalaryStatisticsModel by name, and properties a
                // branch does not select keep their defaults.
                return db.Query<EmployeeSalaryStatisticsModel>(sb.ToString(), new
                {
                    langCode = (int)LanguageId,
                    BeginDate = fromDate,
                    sectioncodes = search.SectionCodes,
                    EndDate = toDate,
                    Month = search.Month,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }).ToList();
            }
        }


        #endregion
        #region Department Promotion Statistics

        /// <summary>
        /// احصائياتالترقيات / الادارة 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<ChartModel> GetDepartmentPromotionStatistics(Models.Dashboard.DashboardModelSearch search)
        {
            var result = new List<ChartModel>();
            StringBuilder sb = new StringBuilder();
            using (var db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                // category joins the department code and localized name with '|', so code D01 and
                // name Sales give 'D01|Sales'. categoryCode carries the code alone.
                sb.AppendLine("SELECT  dep.DepartmentCode + '|' + case when @langCode = 1 then dep.Arabic_Name else dep.Name end as category");
                // count is the sum, not the average, of each promotion's percentage increase,
                // IncreasesAmount*100/OldSalary. Example: 500 on 5000 (10) plus 600 on 4000 (15)
                // gives 25 for the department.
                sb.AppendLine(",dep.DepartmentCode as categoryCode ,ROUND (sum((Promotions.IncreasesAmount*100)/Promotions.OldSalary),2) as count ");
                sb.AppendLine("FROM Departments as dep");
                sb.AppendLine(" inner Join [dbo].[Employees] emp on emp.DepartmentCode = dep.DepartmentCode");
                sb.AppendLine(" inner Join [dbo].[Promotions]  on Promotions.EmployeeCode = emp.EmployeeCode");
                // This join keeps only promotions whose reason code exists in PromotionReasons,
                // and it provides the column for the optional reason filter.
                sb.AppendLine(" inner Join [dbo].[PromotionReasons]  on PromotionReasons.PromotionReasonCode = Promotions.PromotionReasonCode");
                // Only departments with Closed=0 and promotions dated from FromDate to ToDate,
                // both ends included, take part.
                sb.AppendLine(" where dep.Closed=0 and  Promotions.PromotionDate  >= @fromDate and Promotions.PromotionDate  <= @toDate");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                // The reason filter applies only when a list is given, while the section and
                // employee filters always apply.
                if (!string.IsNullOrEmpty(search.SrcPromotionReasons))
                {
                    sb.AppendLine(" and (PromotionReasons.PromotionReasonCode IN(SELECT val FROM dbo.f_split(@promotionReasons, ',')))");
                }
                // Grouping by the code and both names gives one row per department that has at
                // least one matching promotion.
                sb.AppendLine(" group by dep.DepartmentCode,dep.Name,dep.Arabic_Name");
                result = db.Query<ChartModel>(sb.ToString(), new
                {
                    langCode = (int)LanguageId,
                    fromDate = search.FromDate,
                    toDate = search.ToDate,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption,
                    promotionReasons = search.SrcPromotionReasons
                }).ToList();
                // Rounds again in memory to two places after Dapper maps the rows.
                result.ForEach(x => x.count = Math.Round(x.count, 2));
            }
            return result;
        }
        /// <summary>
        /// بيانات الاحصائيات صاحبا الترقية 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<EmployeeSalaryStatisticsModel> GetEmployeePromotionStatistics(Models.Dashboard.DashboardModelSearch search)
        {
            var result = new List<EmployeeSalaryStatisticsModel>();
            StringBuilder sb = new StringBuilder();
            using (var db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                // Returns one row per promotion, so an employee promoted twice in the range
                // appears twice.
                sb.AppendLine("SELECT emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName ");
                sb.AppendLine(", case when @langCode = 1 then dep.Arabic_Name else dep.Name end as DepartmentName");
                // IncreasesPercentage is the same per-promotion percentage that
                // GetDepartmentPromotionStatistics sums per department.
                sb.AppendLine(",ROUND(Promotions.IncreasesAmount*100/ Promotions.OldSalary,2)  as IncreasesPercentage,Promotions.IncreasesAmount as IncreasesAmount  ,PromotionDate ");
                sb.AppendLine("FROM Departments as dep");
                sb.AppendLine(" inner Join [dbo].[Employees] emp on emp.DepartmentCode = dep.DepartmentCode");
                sb.AppendLine(" inner Join [dbo].[Sections] sec on sec.SectionCode = emp.SectionCode");
                sb.AppendLine(" inner Join [dbo].[Promotions]  on Promotions.EmployeeCode = emp.EmployeeCode");
                sb.AppendLine(" inner Join [dbo].[PromotionReasons]  on PromotionReasons.PromotionReasonCode = Promotions.PromotionReasonCode");
                sb.AppendLine(" where dep.Closed=0 and  Promotions.PromotionDate  >= @fromDate and Promotions.PromotionDate  <= @toDate");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");
                if (!string.IsNullOrEmpty(search.SrcPromotionReasons))
                {
                    sb.AppendLine(" and (PromotionReasons.PromotionReasonCode IN(SELECT val FROM dbo.f_split(@promotionReasons, ',')))");
                }
                // The optional department filter compares against DepartmentCode, the value the
                // department chart returns as categoryCode.
                if (!string.IsNullOrEmpty(search.SrcDepartmentCodes))
                {
                    sb.AppendLine(" and (dep.DepartmentCode IN(SELECT val FROM dbo.f_split(@departmentCodes, ',')))");
                }
                result = db.Query<EmployeeSalaryStatisticsModel>(sb.ToString(), new
                {
                    langCode = (int)LanguageId,
                    fromDate = search.FromDate,
                    toDate = search.ToDate,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption,
                    promotionReasons = search.SrcPromotionReasons,
                    departmentCodes = search.SrcDepartmentCodes
                }).ToList();
            }
            return result;

        }

        #endregion
    }
}
