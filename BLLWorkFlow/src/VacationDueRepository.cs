/*
 * Computes employees' vacation balances for workflow requests from two stores. One is the per-year
 * VacationDue row, which holds twelve monthly columns per balance type. The other is the
 * per-period VacationsBalances rows. Entry points first turn a request or vacation date into a
 * year, a month and sometimes a count of extra days, using configuration-driven modes from
 * GetcBalanceCalcPeriod and GetCalcVacationMonthYear. They then read that month's cumulative
 * balance and, for a partial month, add a prorated share of the next month's accrual or a count of
 * holiday dates. Dapper queries run on short-lived connections, while configuration, employees and
 * calculation ways come from the WorkFlowEntities context the class owns. Several methods share
 * year, month, days and balance date through ref parameters, so the order of those calls decides
 * which values carry over.
 */
using DAL.WorkFlow;
using Dapper;
using Models.Base;
using Models.Common;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using BLL.Base;
using DALTATOWeb.Helper;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Derives from BaseRepository, which supplies the ConnectionString and LanguageId this class
    /// reuses. Each instance creates its own WorkFlowEntities context, so each repository should be
    /// disposed after use to release it.
    /// </summary>
    public class VacationDueRepository : BaseRepository, IDisposable
    {
        #region Private Members
        /// <summary>
        /// Guards Dispose so the context is released at most once; it becomes true even when
        /// Dispose(false) runs.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Context built from the constructor's connection string and used for the
        /// ConfigParameters, Employees and VacationCalculationWays lookups. Most Dapper queries
        /// below open connections from CommonFunctions.GetConnectionStringByConfig instead.
        /// </summary>
        private readonly WorkFlowEntities dbContext;
        #endregion
        #region Constructor

        /// <summary>
        /// Hands the connection string and language to the base class and builds the context on the
        /// same connection string.
        /// </summary>
        public VacationDueRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion
        #region Public Functions

        /// <summary>
        /// Dispose pattern: the managed context is released only on the explicit path, where
        /// disposing is true. Any later call does nothing because of the disposed flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }

            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime that no finalization is needed once the instance has been disposed
            // explicitly.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the month after the highest closed period of the year, capped at 12. No closed
        /// period gives 1, a maximum of 12 stays 12, and a maximum of 5 gives 6. Any exception,
        /// including a connection failure, returns 0. Downstream, 0 means the opening balance in
        /// GetBalanceByVacationDue and a zero reading from the month accessors.
        /// </summary>
        public int GetClosingMonth(int year)
        {
            try
            {

                // Each call opens its own connection from the configured connection string, and
                // the using block disposes it when the query finishes.
                using (IDbConnection Con = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    StringBuilder sqlCommand = new StringBuilder();
                    sqlCommand.AppendLine("Select max(period) from Closing where PYear=@year ");
                    // max() over no rows yields a single NULL. A nullable byte therefore keeps "no
                    // closing yet" distinct from an actual period value.
                    byte? Period = Con.Query<byte?>(sqlCommand.ToString(), new
                    {
                        year = year
                    }).FirstOrDefault();
                    if (!Period.HasValue)
                        return 1;
                    else if (Period == 12)
                        return Period.GetValueOrDefault();
                    else
                        return Period.GetValueOrDefault() + 1;

                }

            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs the same query as GetClosingMonth but returns the highest closed period itself. A
        /// year with no closing and a failed query both return 0, so the caller cannot tell them
        /// apart.
        /// </summary>
        public int GetCurrentClosingMonth(int year)
        {
            try
            {

                using (IDbConnection Con = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    StringBuilder sqlCommand = new StringBuilder();
                    sqlCommand.AppendLine("Select max(period) from Closing where PYear=@year ");
                    byte? Period = Con.Query<byte?>(sqlCommand.ToString(), new
                    {
                        year = year
                    }).FirstOrDefault();
                    // GetValueOrDefault turns the NULL from an empty year into 0.
                    return Period.GetValueOrDefault();
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        //اخر رصيد متاح للموظف من جرد الاجازات 
        public double GetEmployeeBalanceByVacationDue(int? employeeCode, DateTime requestDate, string requestDateHijri, DateTime? vacationFrom, string vacationFromHijri)
        {
            // A null employee code becomes 0, and a null vacation start becomes DateTime's default
            // value (year 1, month 1), so the call still runs. The month taken from that date
            // matters only in the vacation-start mode.
            return GetEmployeeBalanceByVacationDue(employeeCode.GetValueOrDefault(), requestDate, requestDateHijri, vacationFrom.GetValueOrDefault(), vacationFromHijri);
        }

        /// <summary>
        /// Reads one balance from the VacationDue row of the request date's year. Two keys of the
        /// VacationsBalanceConfig category drive it: VacBalanceCalcPeriod picks the month column
        /// and VacBalanceSource picks which balance types are added. A missing row returns 0. A row
        /// whose query failed comes back as an empty model and also sums to 0.
        /// </summary>
        public double GetEmployeeBalanceByVacationDue(int employeeCode, DateTime requestDate, string requestDateHijri, DateTime vacationFrom, string vacationFromHijri)
        {
            int year, currentMonth;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out currentMonth);
            VacationDueModel vacDue = GetVacationDue(employeeCode, year);
            if (vacDue == null)
                return 0;
            // The category is loaded once so that both Single lookups below search the same list.
            // Each key must occur exactly once in the category, or Single throws.
            List<ConfigParameter> cnfigList = dbContext.ConfigParameters.Where(p => p.ConfigCategoryCode == (int)ConfigCategories.VacationsBalanceConfig).ToList();
            // Fallback month, used when the configured value matches none of the cases below.
            int month = 1;
            switch (cnfigList.Single(p => p.ConfigKey == "VacBalanceCalcPeriod").ConfigValue)
            {
                
                case ("8")://تلقائيا بناء على الجرد (اخر فترة جرد مغلقة)                        
                    // If GetClosingMonth fails it returns 0, and every month accessor returns 0
                    // for month 0, so the balance is then 0.
                    month = GetClosingMonth(year);
                    break;
                case ("9"): //تلقائيا بناء على الشهر الحالي                    
                    month = currentMonth;
                    break;
                case ("10"): //تلقائيا بناء على شهر العلاوة                     
                    month = 12;
                    break;
                case ("28"):// بداية الإجازة                        
                    // In Hijri branches the month is cut from the Hijri string between index 5 and
                    // the last slash. For "1445/09/12", LastIndexOf("/") is 7, so Substring(5, 2)
                    // gives "09" and monthfrom is 9. A null or shorter string throws here.
                    // Gregorian branches read the month of the DateTime directly.
                    int monthfrom = AppBranchProperties.IsHijri ? Convert.ToInt32(vacationFromHijri.Substring(5, vacationFromHijri.LastIndexOf("/") - 5)) : vacationFrom.Month;
                    currentMonth = monthfrom;
                    month = currentMonth;
                    break;
            }
            // Stays 0 when the configured source matches none of the cases.
            double balance = 0;
            switch (cnfigList.Single(p => p.ConfigKey == "VacBalanceSource").ConfigValue)
            {
                case ("1"): // أرصدة الرصيد الأساسي, الرصيد الاساسي 2, الرصيد الرابع
                    // Adds the annual, dayoff and holiday balances for the chosen month. None of
                    // the source cases in this method reads the fourth balance.
                    balance = GetAnnualBalanceByMonth(month, vacDue) + GetDayoffBalanceByMonth(month, vacDue) + GetHolidayBalanceByMonth(month, vacDue);
                    break;
                case ("2"): // الرصيد الاساسي                        
                    balance = GetAnnualBalanceByMonth(month, vacDue);
                    break;
                case ("3"): // الرصيد الاساسي 2                        
                    balance = GetDayoffBalanceByMonth(month, vacDue);
                    break;
                case ("4"): // رصيد الرابع                        
                    balance = GetHolidayBalanceByMonth(month, vacDue);
                    break;
                case ("5"): //   الرصيد الأساسي  +  الرصيد الاساسي 2
                    balance = GetAnnualBalanceByMonth(month, vacDue) + GetDayoffBalanceByMonth(month, vacDue);
                    break;
                case ("6"): //  رصيد الرابع + الرصيد الأساسي 
                    balance = GetAnnualBalanceByMonth(month, vacDue) + GetHolidayBalanceByMonth(month, vacDue);
                    break;
                case ("7"): //  رصيد الرابع + الرصيد الاساسي 
                    balance = GetDayoffBalanceByMonth(month, vacDue) + GetHolidayBalanceByMonth(month, vacDue);
                    break;

            }
            return balance;
        }


        // تفاصيل الرصيد الاساسي المستحق شهريا
        public double GetAnnualBalanceByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.AnnualBalance01.GetValueOrDefault();
                case 2: return vacationDue.AnnualBalance02.GetValueOrDefault();
                case 3: return vacationDue.AnnualBalance03.GetValueOrDefault();
                case 4: return vacationDue.AnnualBalance04.GetValueOrDefault();
                case 5: return vacationDue.AnnualBalance05.GetValueOrDefault();
                case 6: return vacationDue.AnnualBalance06.GetValueOrDefault();
                case 7: return vacationDue.AnnualBalance07.GetValueOrDefault();
                case 8: return vacationDue.AnnualBalance08.GetValueOrDefault();
                case 9: return vacationDue.AnnualBalance09.GetValueOrDefault();
                case 10: return vacationDue.AnnualBalance10.GetValueOrDefault();
                case 11: return vacationDue.AnnualBalance11.GetValueOrDefault();
                case 12: return vacationDue.AnnualBalance12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل مقدار الرصيد الاساسي فقط 
        public double GetAnnualByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.Annual01.GetValueOrDefault();
                case 2: return vacationDue.Annual02.GetValueOrDefault();
                case 3: return vacationDue.Annual03.GetValueOrDefault();
                case 4: return vacationDue.Annual04.GetValueOrDefault();
                case 5: return vacationDue.Annual05.GetValueOrDefault();
                case 6: return vacationDue.Annual06.GetValueOrDefault();
                case 7: return vacationDue.Annual07.GetValueOrDefault();
                case 8: return vacationDue.Annual08.GetValueOrDefault();
                case 9: return vacationDue.Annual09.GetValueOrDefault();
                case 10: return vacationDue.Annual10.GetValueOrDefault();
                case 11: return vacationDue.Annual11.GetValueOrDefault();
                case 12: return vacationDue.Annual12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل المنصرف من الرصيد الاساسي فقط 
        private double GetConsumeAnnualByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.ConsumeAnnual01.GetValueOrDefault();
                case 2: return vacationDue.ConsumeAnnual02.GetValueOrDefault();
                case 3: return vacationDue.ConsumeAnnual03.GetValueOrDefault();
                case 4: return vacationDue.ConsumeAnnual04.GetValueOrDefault();
                case 5: return vacationDue.ConsumeAnnual05.GetValueOrDefault();
                case 6: return vacationDue.ConsumeAnnual06.GetValueOrDefault();
                case 7: return vacationDue.ConsumeAnnual07.GetValueOrDefault();
                case 8: return vacationDue.ConsumeAnnual08.GetValueOrDefault();
                case 9: return vacationDue.ConsumeAnnual09.GetValueOrDefault();
                case 10: return vacationDue.ConsumeAnnual10.GetValueOrDefault();
                case 11: return vacationDue.ConsumeAnnual11.GetValueOrDefault();
                case 12: return vacationDue.ConsumeAnnual12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل الاقتطاع من الرصيد الاساسي
        private double GetDiscountAnnualByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.DiscountAnnual01.GetValueOrDefault();
                case 2: return vacationDue.DiscountAnnual02.GetValueOrDefault();
                case 3: return vacationDue.DiscountAnnual03.GetValueOrDefault();
                case 4: return vacationDue.DiscountAnnual04.GetValueOrDefault();
                case 5: return vacationDue.DiscountAnnual05.GetValueOrDefault();
                case 6: return vacationDue.DiscountAnnual06.GetValueOrDefault();
                case 7: return vacationDue.DiscountAnnual07.GetValueOrDefault();
                case 8: return vacationDue.DiscountAnnual08.GetValueOrDefault();
                case 9: return vacationDue.DiscountAnnual09.GetValueOrDefault();
                case 10: return vacationDue.DiscountAnnual10.GetValueOrDefault();
                case 11: return vacationDue.DiscountAnnual11.GetValueOrDefault();
                case 12: return vacationDue.DiscountAnnual12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل مقدار الرصيد الاساسي 2
        private double GetDayoffByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.Dayoff01.GetValueOrDefault();
                case 2: return vacationDue.Dayoff02.GetValueOrDefault();
                case 3: return vacationDue.Dayoff03.GetValueOrDefault();
                case 4: return vacationDue.Dayoff04.GetValueOrDefault();
                case 5: return vacationDue.Dayoff05.GetValueOrDefault();
                case 6: return vacationDue.Dayoff06.GetValueOrDefault();
                case 7: return vacationDue.Dayoff07.GetValueOrDefault();
                case 8: return vacationDue.Dayoff08.GetValueOrDefault();
                case 9: return vacationDue.Dayoff09.GetValueOrDefault();
                case 10: return vacationDue.Dayoff10.GetValueOrDefault();
                case 11: return vacationDue.Dayoff11.GetValueOrDefault();
                case 12: return vacationDue.Dayoff12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل مقدار المنصرف من الرصيد الاساسي 2
        private double GetConsumeDayoffByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.ConsumeDayoff01.GetValueOrDefault();
                case 2: return vacationDue.ConsumeDayoff02.GetValueOrDefault();
                case 3: return vacationDue.ConsumeDayoff03.GetValueOrDefault();
                case 4: return vacationDue.ConsumeDayoff04.GetValueOrDefault();
                case 5: return vacationDue.ConsumeDayoff05.GetValueOrDefault();
                case 6: return vacationDue.ConsumeDayoff06.GetValueOrDefault();
                case 7: return vacationDue.ConsumeDayoff07.GetValueOrDefault();
                case 8: return vacationDue.ConsumeDayoff08.GetValueOrDefault();
                case 9: return vacationDue.ConsumeDayoff09.GetValueOrDefault();
                case 10: return vacationDue.ConsumeDayoff10.GetValueOrDefault();
                case 11: return vacationDue.ConsumeDayoff11.GetValueOrDefault();
                case 12: return vacationDue.ConsumeDayoff12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل الاقتطاع من الرصيد الاساسي الثاني
        private double GetDiscountDayoffByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.DiscountDayoff01.GetValueOrDefault();
                case 2: return vacationDue.DiscountDayoff02.GetValueOrDefault();
                case 3: return vacationDue.DiscountDayoff03.GetValueOrDefault();
                case 4: return vacationDue.DiscountDayoff04.GetValueOrDefault();
                case 5: return vacationDue.DiscountDayoff05.GetValueOrDefault();
                case 6: return vacationDue.DiscountDayoff06.GetValueOrDefault();
                case 7: return vacationDue.DiscountDayoff07.GetValueOrDefault();
                case 8: return vacationDue.DiscountDayoff08.GetValueOrDefault();
                case 9: return vacationDue.DiscountDayoff09.GetValueOrDefault();
                case 10: return vacationDue.DiscountDayoff10.GetValueOrDefault();
                case 11: return vacationDue.DiscountDayoff11.GetValueOrDefault();
                case 12: return vacationDue.DiscountDayoff12.GetValueOrDefault();
            }
            return 0;
        }

        /// <summary>
        /// Counts distinct holiday dates in HolidaysMap from the first day of the given date's
        /// month through that date, both ends inclusive. For 2024-03-15 the range is 2024-03-01 to
        /// 2024-03-15. The count is added to the holiday balance as extra days for a partial month.
        /// </summary>
        private double GetHolidayByMonth(DateTime vacationToDate)
        {
            DateTime checkDate = new DateTime(vacationToDate.Year, vacationToDate.Month, 1);
            using (IDbConnection Con = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                return Con.Query<double>("SELECT count( distinct(DayDate)) as count from dbo.HolidaysMap where [DayDate]<=@endDate and  [DayDate]>=@fromDate", new { endDate = vacationToDate.Date, fromDate = checkDate.Date }).FirstOrDefault();
        }

        /// <summary>
        /// Counts holidays like GetHolidayByMonth, but the range starts on the configured
        /// WFStartPeriodTransaction day. With a start day of 20, 2024-03-25 counts from 2024-03-20,
        /// while both 2024-03-10 and 2024-03-20 count from 2024-02-20, because the test is strictly
        /// greater. AddMonths(-1) carries January back to December of the prior year. The start day
        /// must exist in the chosen month, or the DateTime constructor throws.
        /// </summary>
        private double GetHolidayByMonthByStartAndEndPeriod(DateTime vacationToDate)
        {
            DateTime checkDate = new DateTime();
            int startPeriod = Convert.ToInt32(AppBranchProperties.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            if (vacationToDate.Day > startPeriod)
            {
                checkDate = new DateTime(vacationToDate.Year, vacationToDate.Month, startPeriod);
            }
            else
            {
                DateTime newDate = vacationToDate.AddMonths(-1);
                checkDate = new DateTime(newDate.Year, newDate.Month, startPeriod);
            }
            // Opens the connection from the base class ConnectionString, not from the configured
            // connection string the other queries use.
            using (IDbConnection Con = new SqlConnection(ConnectionString))
                return Con.Query<double>("SELECT count( distinct(DayDate)) as count from dbo.HolidaysMap where [DayDate]<=@endDate and  [DayDate]>=@fromDate", new { endDate = vacationToDate.Date, fromDate = checkDate }).FirstOrDefault();
        }

        // تفاصيل مقدار المنصرف من رصيد الأعياد
        private double GetConsumeHolidayByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.ConsumeHoliday01.GetValueOrDefault();
                case 2: return vacationDue.ConsumeHoliday02.GetValueOrDefault();
                case 3: return vacationDue.ConsumeHoliday03.GetValueOrDefault();
                case 4: return vacationDue.ConsumeHoliday04.GetValueOrDefault();
                case 5: return vacationDue.ConsumeHoliday05.GetValueOrDefault();
                case 6: return vacationDue.ConsumeHoliday06.GetValueOrDefault();
                case 7: return vacationDue.ConsumeHoliday07.GetValueOrDefault();
                case 8: return vacationDue.ConsumeHoliday08.GetValueOrDefault();
                case 9: return vacationDue.ConsumeHoliday09.GetValueOrDefault();
                case 10: return vacationDue.ConsumeHoliday10.GetValueOrDefault();
                case 11: return vacationDue.ConsumeHoliday11.GetValueOrDefault();
                case 12: return vacationDue.ConsumeHoliday12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل الاقتطاع من رصيد الأعياد
        private double GetDiscountHolidayByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.DiscountHoliday01.GetValueOrDefault();
                case 2: return vacationDue.DiscountHoliday02.GetValueOrDefault();
                case 3: return vacationDue.DiscountHoliday03.GetValueOrDefault();
                case 4: return vacationDue.DiscountHoliday04.GetValueOrDefault();
                case 5: return vacationDue.DiscountHoliday05.GetValueOrDefault();
                case 6: return vacationDue.DiscountHoliday06.GetValueOrDefault();
                case 7: return vacationDue.DiscountHoliday07.GetValueOrDefault();
                case 8: return vacationDue.DiscountHoliday08.GetValueOrDefault();
                case 9: return vacationDue.DiscountHoliday09.GetValueOrDefault();
                case 10: return vacationDue.DiscountHoliday10.GetValueOrDefault();
                case 11: return vacationDue.DiscountHoliday11.GetValueOrDefault();
                case 12: return vacationDue.DiscountHoliday12.GetValueOrDefault();
            }
            return 0;
        }


        // تفاصيل مقدار المنصرف من الرصيد الرابع 
        private double GetConsumeFourthByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.ConsumeFourth01.GetValueOrDefault();
                case 2: return vacationDue.ConsumeFourth02.GetValueOrDefault();
                case 3: return vacationDue.ConsumeFourth03.GetValueOrDefault();
                case 4: return vacationDue.ConsumeFourth04.GetValueOrDefault();
                case 5: return vacationDue.ConsumeFourth05.GetValueOrDefault();
                case 6: return vacationDue.ConsumeFourth06.GetValueOrDefault();
                case 7: return vacationDue.ConsumeFourth07.GetValueOrDefault();
                case 8: return vacationDue.ConsumeFourth08.GetValueOrDefault();
                case 9: return vacationDue.ConsumeFourth09.GetValueOrDefault();
                case 10: return vacationDue.ConsumeFourth10.GetValueOrDefault();
                case 11: return vacationDue.ConsumeFourth11.GetValueOrDefault();
                case 12: return vacationDue.ConsumeFourth12.GetValueOrDefault();
            }
            return 0;
        }

        // تفاصيل الاقتطاع من الرصيد الرابع
        private double GetDiscountFourthByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.DiscountFourth01.GetValueOrDefault();
                case 2: return vacationDue.DiscountFourth02.GetValueOrDefault();
                case 3: return vacationDue.DiscountFourth03.GetValueOrDefault();
                case 4: return vacationDue.DiscountFourth04.GetValueOrDefault();
                case 5: return vacationDue.DiscountFourth05.GetValueOrDefault();
                case 6: return vacationDue.DiscountFourth06.GetValueOrDefault();
                case 7: return vacationDue.DiscountFourth07.GetValueOrDefault();
                case 8: return vacationDue.DiscountFourth08.GetValueOrDefault();
                case 9: return vacationDue.DiscountFourth09.GetValueOrDefault();
                case 10: return vacationDue.DiscountFourth10.GetValueOrDefault();
                case 11: return vacationDue.DiscountFourth11.GetValueOrDefault();
                case 12: return vacationDue.DiscountFourth12.GetValueOrDefault();
            }
            return 0;
        }

        /// <summary>
        /// Cumulative dayoff balance at the end of the month. It is used as the starting balance
        /// for a dayoff request in months 1 to 12.
        /// </summary>
        public double GetDayoffBalanceByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.DayoffBalance01.GetValueOrDefault();
                case 2: return vacationDue.DayoffBalance02.GetValueOrDefault();
                case 3: return vacationDue.DayoffBalance03.GetValueOrDefault();
                case 4: return vacationDue.DayoffBalance04.GetValueOrDefault();
                case 5: return vacationDue.DayoffBalance05.GetValueOrDefault();
                case 6: return vacationDue.DayoffBalance06.GetValueOrDefault();
                case 7: return vacationDue.DayoffBalance07.GetValueOrDefault();
                case 8: return vacationDue.DayoffBalance08.GetValueOrDefault();
                case 9: return vacationDue.DayoffBalance09.GetValueOrDefault();
                case 10: return vacationDue.DayoffBalance10.GetValueOrDefault();
                case 11: return vacationDue.DayoffBalance11.GetValueOrDefault();
                case 12: return vacationDue.DayoffBalance12.GetValueOrDefault();
            }
            return 0;
        }

        /// <summary>
        /// Cumulative holiday balance at the end of the month. It is the starting value to which
        /// counted holiday dates are added.
        /// </summary>
        public double GetHolidayBalanceByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.HolidayBalance01.GetValueOrDefault();
                case 2: return vacationDue.HolidayBalance02.GetValueOrDefault();
                case 3: return vacationDue.HolidayBalance03.GetValueOrDefault();
                case 4: return vacationDue.HolidayBalance04.GetValueOrDefault();
                case 5: return vacationDue.HolidayBalance05.GetValueOrDefault();
                case 6: return vacationDue.HolidayBalance06.GetValueOrDefault();
                case 7: return vacationDue.HolidayBalance07.GetValueOrDefault();
                case 8: return vacationDue.HolidayBalance08.GetValueOrDefault();
                case 9: return vacationDue.HolidayBalance09.GetValueOrDefault();
                case 10: return vacationDue.HolidayBalance10.GetValueOrDefault();
                case 11: return vacationDue.HolidayBalance11.GetValueOrDefault();
                case 12: return vacationDue.HolidayBalance12.GetValueOrDefault();
            }
            return 0;
        }
        /// <summary>
        /// Cumulative fourth balance. GetBalanceByVacationDue and
        /// GetEmployeeWithOutVacationDueSeperated also read it at currentMonth + 1 as the accrual
        /// basis for a partial other-vacations month.
        /// </summary>
        public double GetFourthBalanceByMonth(int month, VacationDueModel vacationDue)
        {
            switch (month)
            {
                case 1: return vacationDue.FourthBalance01.GetValueOrDefault();
                case 2: return vacationDue.FourthBalance02.GetValueOrDefault();
                case 3: return vacationDue.FourthBalance03.GetValueOrDefault();
                case 4: return vacationDue.FourthBalance04.GetValueOrDefault();
                case 5: return vacationDue.FourthBalance05.GetValueOrDefault();
                case 6: return vacationDue.FourthBalance06.GetValueOrDefault();
                case 7: return vacationDue.FourthBalance07.GetValueOrDefault();
                case 8: return vacationDue.FourthBalance08.GetValueOrDefault();
                case 9: return vacationDue.FourthBalance09.GetValueOrDefault();
                case 10: return vacationDue.FourthBalance10.GetValueOrDefault();
                case 11: return vacationDue.FourthBalance11.GetValueOrDefault();
                case 12: return vacationDue.FourthBalance12.GetValueOrDefault();
            }
            return 0;
        }

        // حساب رصيد الاجازات المستحق للموظف من جرد الاجازات حسب نوع  الاجازة والتاريخ  للأنظمة الذي ليس لديها تاريخ للمغادرة
        public double GetEmployeeVacationDueSeperated(int employeeCode, DateTime requestDate, string requestDateHijri, int vacationCollectCode, DateTime vacationDateFrom, string vacationDateFromHijri, DateTime vacationDateTo, string vacationDateToHijri)
        {
            // These defaults apply when the configured mode sets nothing: no partial days, a
            // default balance date, and month 1.
            int days = 0;
            DateTime balanceDate = new DateTime();
            int currentMonth = 1;
            int year, month;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out month);

            // If the mode matches no case, currentMonth stays 1 and days stays 0, so the result is
            // January's cumulative balance of the request year.
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri, GetcBalanceCalcPeriod(vacationCollectCode), ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            return GetBalanceByVacationDue(year, employeeCode, vacationCollectCode, currentMonth, days, balanceDate);
        }

        //دالة تسند للسنة  والشهر والأيام وتاريخ الرصيد، وذلك حسب شهر التاريخ الحالي ولكن بعد تلك الشروط
        //تسند الشهر والسنة يدويا من جرد الأجازات
        private void GetCalcVacationMonthYear(DateTime vacationDateFrom, string vacationDateFromHijri, DateTime vacationDateTo,
            string vacationDateToHijri, int vacBalanceCalcPeriod, ref int year, ref int month, ref int days, ref DateTime balanceDate, ref int currentMonth)
        {
            // Sets currentMonth, the last month whose cumulative balance applies; the date modes
            // also set year, month, days and balanceDate. A parameter a mode does not assign keeps
            // whatever the caller passed in. The flag read here must hold a string
            // Convert.ToBoolean accepts, such as "True" or "False". It switches day counting to
            // the start-period rule of GetDayesCountDependsOnStartPeriod.
            bool showBalanceConsideringEmpAssignDate = Convert.ToBoolean(AppBranchProperties.GetConfigParameter("Wf_DisplayVacationsBalanceDependsOnStartEndPeriod").ConfigValue);
            switch (vacBalanceCalcPeriod)
            {
                case (int)VacationCalcPeriod.UnRelativeToCurrentMonthClosingMonthInYearPeriod:
                case (int)VacationCalcPeriod.UnRelativeToCurrentMonthClosingMonthInYearPeriodCombined:
                case (int)VacationCalcPeriod.UnRelativeToCurrentMonthClosingMonthInYearPeriodResignation:
                case (int)VacationCalcPeriod.UnRelativeToCurrentMonthClosingMonthInYearPeriodEmployeeService:
                    // The end-of-year modes use WFMonthOfEndYear. If the key is missing,
                    // SingleOrDefault returns null and the ConfigValue access throws; days is left
                    // as passed in.
                    int monthClosing = Convert.ToInt32(dbContext.ConfigParameters.SingleOrDefault(x => x.ConfigKey == "WFMonthOfEndYear").ConfigValue);
                    currentMonth = monthClosing;
                    break;
                case (int)OtherVacationBalanceCalcPeriod.AccordingToClosingMonth:
                case (int)VacationCalcPeriod.AccordingToClosingMonth: //تلقائيا بناء على الجرد (اخر فترة جرد مغلقة)
                case (int)VacationCalcPeriod.AccordingToClosingMonthCombined: //تلقائيا بناء على الجرد (اخر فترة جرد مغلقة)
                case (int)VacationCalcPeriod.AccordingToClosingMonthResignation://تلقائيا بناء على الجرد (اخر فترة جرد مغلقة)
                case (int)VacationCalcPeriod.AccordingToClosingMonthEmployeeService://تلقائيا بناء على الجرد (اخر فترة جرد مغلقة)
                    // Uses the year currently held in the ref parameter. A failed query returns 0,
                    // which sends callers to the opening balance.
                    currentMonth = GetClosingMonth(year);
                    break;
                case (int)VacationCalcPeriod.AccordingToCurrentMonth: //تلقائيا بناء على الشهر الحالي
                case (int)VacationCalcPeriod.AccordingToCurrentMonthCombined:
                case (int)VacationCalcPeriod.AccordingToCurrentMonthResignation:
                case (int)VacationCalcPeriod.AccordingToCurrentMonthEmployeeService:
                    // month is the caller's request month unless an earlier call in the same
                    // caller has already replaced it.
                    currentMonth = month;
                    break;
                case (int)VacationCalcPeriod.VacationFromDate:
                case (int)VacationCalcPeriod.VacationFromDateCombined:
                case (int)VacationCalcPeriod.VacationFromDateResignation:
                case (int)VacationCalcPeriod.VacationFromDateEmployeeService:
                    // Year and month come from the vacation start, passing both date forms and the
                    // branch's IsHijri flag. currentMonth is the last full month before the start,
                    // and days counts the days already elapsed in its month: a start of 2024-05-10
                    // gives currentMonth 4 and days 9. A January start gives currentMonth 0, the
                    // opening balance. days always comes from the Gregorian DateTime's Day.
                    CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, vacationDateFrom, vacationDateFromHijri, out year, out month);
                    currentMonth = month - 1;
                    days = vacationDateFrom.Day - 1;
                    balanceDate = vacationDateFrom;
                    // With the start-period flag set, days becomes the inclusive count from the
                    // start-period day instead. A default balance date is skipped so the count is
                    // not computed from year 1.
                    if (showBalanceConsideringEmpAssignDate && balanceDate != new DateTime())
                    {
                        days = GetDayesCountDependsOnStartPeriod(balanceDate);
                    }
                    break;
                case (int)VacationCalcPeriod.UntilVacationFormDate:
                case (int)VacationCalcPeriod.UntilVacationFormDateCombined:
                case (int)VacationCalcPeriod.UntilVacationFormDateResignation:
                case (int)VacationCalcPeriod.UntilVacationFormDateEmployeeService:
                    // The until-date modes count through the end date inclusive: an end of
                    // 2024-05-10 gives currentMonth 4 and days 10. The start-period flag replaces
                    // days in the same way as the from-date modes.
                    CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, vacationDateTo, vacationDateToHijri, out year, out month);
                    currentMonth = month - 1;
                    days = vacationDateTo.Day;
                    balanceDate = vacationDateTo;
                    if (showBalanceConsideringEmpAssignDate)
                    {
                        if (balanceDate != new DateTime())
                        {
                            days = GetDayesCountDependsOnStartPeriod(balanceDate);
                        }
                    }
                    break;
            }

        }
        /// <summary>
        /// Maps a vacation collect code to the config key holding its calculation mode. Each key
        /// must exist exactly once and hold an integer, or Single or Convert throws. An
        /// unrecognized code returns 0.
        /// </summary>
        private int GetcBalanceCalcPeriod(int vacationCollectCode)
        {
            int vacBalanceCalcPeriod = 0;
            switch (vacationCollectCode)
            {
                case (int)Models.WorkFlowModel.VacationCollectCode.AnnualVacationCode:
                    vacBalanceCalcPeriod = Convert.ToInt32(dbContext.ConfigParameters.Single(p => p.ConfigKey == "VacBalanceCalcPeriod").ConfigValue);
                    break;
                case (int)Models.WorkFlowModel.VacationCollectCode.PublicOffDaysCode:
                    vacBalanceCalcPeriod = Convert.ToInt32(dbContext.ConfigParameters.Single(p => p.ConfigKey == "VacDayoffBalanceCalcPeriod").ConfigValue);
                    break;
                case (int)Models.WorkFlowModel.VacationCollectCode.HolidayVacationCode:
                    vacBalanceCalcPeriod = Convert.ToInt32(dbContext.ConfigParameters.Single(p => p.ConfigKey == "VacHolidayBalanceCalcPeriod").ConfigValue);
                    break;
                case (int)Models.WorkFlowModel.VacationCollectCode.OthervacationsCode:
                    vacBalanceCalcPeriod = Convert.ToInt32(dbContext.ConfigParameters.Single(p => p.ConfigKey == "VacOtherBalanceCalcPeriod").ConfigValue);
                    break;
            }
            return vacBalanceCalcPeriod;
        }


        //حساب الأيام الموجودة في الشهر من تاريخ الشهر لتاريخ الرصيد 
        public double GetBalanceByVacationDue(int year, int employeeCode, int vacationCollectCode, int currentMonth, int days, DateTime balanceDate)
        {
            // Read before the row is fetched, although only the holiday branch uses it.
            bool showBalanceConsideringEmpAssignDate = Convert.ToBoolean(AppBranchProperties.GetConfigParameter("Wf_DisplayVacationsBalanceDependsOnStartEndPeriod").ConfigValue);
            VacationDueModel vacDue = GetVacationDue(employeeCode, year);
            if (vacDue == null)
                return 0;
            double balance = 0;
            switch (vacationCollectCode)
            {
                case (int)Models.WorkFlowModel.VacationCollectCode.AnnualVacationCode:

                    if (currentMonth == 0)// الرصيد الافتتاحى
                    {
                        balance = vacDue.Open_Balanc.GetValueOrDefault();
                    }
                    else
                    {
                        balance = GetAnnualBalanceByMonth(currentMonth, vacDue);
                    }
                    if (days > 0)
                    {
                        // For December (currentMonth 12) all three next-month reads return 0, so
                        // only the December balance remains.
                        double annual = GetAnnualByMonth(currentMonth + 1, vacDue);
                        double consumeAnnual = GetConsumeAnnualByMonth(currentMonth + 1, vacDue);
                        double discountAnnual = GetDiscountAnnualByMonth(currentMonth + 1, vacDue);
                        // Example: AnnualBalance04 = 20, Annual05 = 2.5, ConsumeAnnual05 = 1,
                        // DiscountAnnual05 = 0 and days = 9 give 20 + 2.5 / 30 × 9 − 1 = 19.75.
                        // The annual share always divides by 30, whatever the month's length.
                        double dueAnu = (annual / 30) * days;
                        balance = balance + dueAnu - consumeAnnual - discountAnnual;
                    }
                    break;
                case (int)Models.WorkFlowModel.VacationCollectCode.PublicOffDaysCode:
                    if (currentMonth == 0)// الرصيد الافتتاحى
                    {
                        balance = vacDue.PYB2.GetValueOrDefault();
                    }
                    else
                    {
                        balance = GetDayoffBalanceByMonth(currentMonth, vacDue);
                    }
                    if (days > 0)
                    {
                        double dayoff = GetDayoffByMonth(currentMonth + 1, vacDue);
                        double consumeDayoff = GetConsumeDayoffByMonth(currentMonth + 1, vacDue);
                        double discountDayoff = GetDiscountDayoffByMonth(currentMonth + 1, vacDue);
                        // The dayoff share divides by the day count CommonFunctions.GetMonthDays
                        // gives for the next month, not by 30.
                        double diffMonthDays = CommonFunctions.GetMonthDays(currentMonth + 1);
                        double dueDo = (dayoff / diffMonthDays) * days;
                        balance = balance + dueDo - consumeDayoff - discountDayoff;
                    }
                    break;
                case (int)Models.WorkFlowModel.VacationCollectCode.HolidayVacationCode:
                    if (currentMonth == 0)
                    {
                        balance = vacDue.PYB3.GetValueOrDefault();
                    }
                    else
                    {
                        balance = GetHolidayBalanceByMonth(currentMonth, vacDue);
                    }

                    // A partial holiday month adds a count of holiday dates up to balanceDate
                    // instead of a prorated accrual, and subtracts no consumption or discount. The
                    // flag decides whether counting starts on the first of the month or on the
                    // start-period day.
                    if (showBalanceConsideringEmpAssignDate) // حساب الراتب من تاريخ بداية الفترة او بداية العقد
                    {
                        if (days > 0)
                        {
                            double holiday = GetHolidayByMonthByStartAndEndPeriod(balanceDate);
                            balance += holiday;

                        }
                    }
                    else
                    {
                        if (days > 0)
                        {
                            double holiday = GetHolidayByMonth(balanceDate);
                            balance += holiday;

                        }
                    }
                    break;
                case (int)Models.WorkFlowModel.VacationCollectCode.OthervacationsCode:
                    if (currentMonth == 0) // الرصيد الافتتاحى
                    {
                        balance = vacDue.PYB4.GetValueOrDefault();
                    }
                    else
                    {
                        balance = GetFourthBalanceByMonth(currentMonth, vacDue);
                    }
                    if (days > 0)
                    {
                        // The other-vacations share uses the next month's FourthBalance column,
                        // prorated over 30 days. For example, FourthBalance05 = 6 with days = 10
                        // adds 2 before consumption and discount are subtracted.
                        double fourth = GetFourthBalanceByMonth(currentMonth + 1, vacDue);
                        double consumeFourth = GetConsumeFourthByMonth(currentMonth + 1, vacDue);
                        double discountFourth = GetDiscountFourthByMonth(currentMonth + 1, vacDue);
                        double dueFou = (fourth / 30) * days;
                        balance = balance + dueFou - consumeFourth - discountFourth;
                    }
                    break;
            }
            return balance;
        }

        // حساب الأيام من تاريخ بداية الفترة إلى تاريخ الرصيد
        private int GetDayesCountDependsOnStartPeriod(DateTime balanceDate)
        {
            int days;
            int startPeriod = Convert.ToInt32(dbContext.ConfigParameters.Single(p => p.ConfigKey == "WFStartPeriodTransaction").ConfigValue);
            DateTime startPeriodDate = new DateTime();
            if (balanceDate.Day >= startPeriod)
            {
                startPeriodDate = new DateTime(balanceDate.Year, balanceDate.Month, startPeriod);
            }
            else
            {
                // January wraps to December of the previous year. The start day must exist in the
                // month chosen, or the DateTime constructor throws.
                startPeriodDate = balanceDate.Month == 1 ? new DateTime(balanceDate.Year - 1, 12, startPeriod) : new DateTime(balanceDate.Year, balanceDate.Month - 1, startPeriod);
            }
            days = (balanceDate.Date - startPeriodDate.Date).Days + 1;
            // When this flag is true, any positive count becomes a full 30 days, so a partial
            // month is treated as complete.
            bool ignorePlacementVacationBalance = Convert.ToBoolean(dbContext.ConfigParameters.Single(p => p.ConfigKey == "VacIgnorePlacementVacationBalance").ConfigValue);
            if (ignorePlacementVacationBalance)
            {
                //اذا كانت قيمة التحقق  تساوي صحيح
                if (days > 0)
                {
                    days = 30;
                }
            }
            return days;
        }

        // حساب رصيد الاجازات المستحق للموظف الملغى عقدهم من جرد الاجازات لرصيد الاجازات العادية (الاجازة السنوية و الاعياد و الاضطرارية و المستحقات والاخرى و المرضية)
        public double[] GetEmployeeVacationBalanceForResignation(int employeeCode, DateTime requestDate, string requestDateHijri)
        {
            // Returns the four cumulative balances at the request month, each rounded to 3
            // decimals. The month comes straight from the request date, with no configured mode. A
            // missing row returns the zero-filled array, and a row whose query failed is an empty
            // model that also reads zeros.
            int year, currentMonth;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out currentMonth);
            VacationDueModel vacDue = GetVacationDue(employeeCode, year);
            double[] balance = new double[4];
            // 0 : AnnualVacation
            // 1 : DayoffVacation
            // 2 : HolidayVacation
            // 3 : OtherVacations

            if (vacDue == null)
                return balance;

            balance[0] = Math.Round(GetAnnualBalanceByMonth(currentMonth, vacDue), 3);
            balance[1] = Math.Round(GetDayoffBalanceByMonth(currentMonth, vacDue), 3);
            balance[2] = Math.Round(GetHolidayBalanceByMonth(currentMonth, vacDue), 3);
            balance[3] = Math.Round(GetFourthBalanceByMonth(currentMonth, vacDue), 3);
            return balance;
        }

        // حساب رصيد الاجازات المستحق لشريط المعلومات عن الموظف في العقود والمنفى عقودهم
        public double GetEmployeeVacationDueProfile(int employeeCode, DateTime requestDate, string requestDateHijri, int vacationType, int? endContractMonth)
        {
            // Picks the month from BalanceCalcPeriod in the VacationsBalance category, a different
            // key and category from GetEmployeeBalanceByVacationDue. It then returns one
            // cumulative balance: vacationType 1 reads annual, 2 dayoff, 3 holiday and 4 fourth,
            // and any other value returns 0.
            int year, currentMonth;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out currentMonth);
            List<ConfigParameter> cnfigList = dbContext.ConfigParameters.Where(p => p.ConfigCategoryCode == (int)ConfigCategories.VacationsBalance).ToList();
            // Fallback month, used when the configured value matches none of the cases.
            int month = 1;
            switch (cnfigList.Single(p => p.ConfigKey == "BalanceCalcPeriod").ConfigValue)
            {
                case ("54"): //تلقائيا بناء على الجرد (اخر فترة جرد مغلقة)                        
                    month = GetClosingMonth(year);
                    break;
                case ("55"): //تلقائيا بناء على شهر نهاية السنة                        
                    month = Convert.ToInt32(dbContext.ConfigParameters.SingleOrDefault(x => x.ConfigKey == "WFMonthOfEndYear").ConfigValue);
                    break;
                case ("62"): // بناء على شهر نهاية العقد                        
                    // A null endContractMonth gives 0, and the accessors return 0 for month 0.
                    month = endContractMonth.GetValueOrDefault();
                    break;

            }
            double balance = 0;
            // The row is fetched only after the month is chosen, so the closing query runs even
            // for an employee who has no row.
            VacationDueModel vacDue = GetVacationDue(employeeCode, year);
            if (vacDue == null)
                return 0;
            switch (vacationType)
            {
                case 1:
                    balance = GetAnnualBalanceByMonth(month, vacDue);
                    break;
                case 2:
                    balance = GetDayoffBalanceByMonth(month, vacDue);
                    break;
                case 3:
                    balance = GetHolidayBalanceByMonth(month, vacDue);
                    break;
                case 4:
                    balance = GetFourthBalanceByMonth(month, vacDue);
                    break;
            }

            return balance;
        }

        // جلب جرد الاجازات المستحقة لأجازات الاجتماعية و الاعياد و الاضطرارية و المستحقات و المرضيه
        public VacationDueModel GetVacationDue(int employeeCode, int pYear)
        {
            // Fetches the employee's VacationDue row for the year with a parameterized query. No
            // row gives null, which callers treat as no balance. An exception gives a new empty
            // model whose nullable columns all read 0, so callers that check only for null see
            // zero balances. With several rows, FirstOrDefault takes the first one returned, since
            // the query has no ORDER BY.
            VacationDueModel vacationDueModel;
            try
            {
                using (IDbConnection Con = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    StringBuilder sqlCommand = new StringBuilder();
                    sqlCommand.AppendLine(" SELECT * From VacationDue");
                    sqlCommand.AppendLine("WHERE EmployeeCode=@EmployeeCode and PYear=@PYear");
                    vacationDueModel = Con.Query<VacationDueModel>(sqlCommand.ToString(), new
                    {
                        EmployeeCode = employeeCode,
                        PYear = pYear
                    }).FirstOrDefault();
                    Con.Close();
                }
            }
            catch (Exception)
            {
                vacationDueModel = new VacationDueModel();
            }
            return vacationDueModel;
        }

        public bool CheckVacationMonthHaveBalance(int employeeCode, DateTime vacationDate, byte vacationCollectCode)
        {
            // Decides whether a vacation in the given month may draw on balance. It first checks
            // the month against the configured source, then checks the employee's service length
            // against the calculation way's two limits. Finally it compares the balance with
            // GetVacationCount from CombinedVacationsRequestRepository. Year and month come from
            // the Gregorian vacationDate, without the date split the other methods use.
            int vacationBalanceSource = Convert.ToInt32(AppBranchProperties.GetConfigParameter("WFVacationBalanceSource").ConfigValue);
            // التحقق إذا كان كود أسلوب احتساب الرصيد هو شهر استحقاق الإجازة
            if (vacationBalanceSource == (int)BalanceSource.VacationDue)
            {
                VacationDueModel VacDue = GetVacationDue(employeeCode, vacationDate.Year);
                if (VacDue == null)
                    return false;
                // In VacationDue mode the month must have a nonzero annual accrual; a null column
                // reads 0 and fails the check.
                if ((GetAnnualByMonth(vacationDate.Month, VacDue)) == 0)
                {
                    return false;
                }
            }

            // التحقق إذا كان كود أسلوب احتساب الرصيد هو جدول الأرصدة
            if (vacationBalanceSource == (int)BalanceSource.VacationsBalances)
            {
                VacationsBalancesModel empBal = this.GetEmployeeVacationBalance(employeeCode, vacationDate.Year, vacationDate.Month);
                // TAnnual is compared as a nullable value, so a null TAnnual is not equal to 0 and
                // passes this check.
                if (empBal == null || empBal.TAnnual == 0)
                {
                    return false;
                }
            }

            //الرواتب تعدي بعد المغادرة لذا لن يتم مقارنة تاريخ المغادرة
            //حساب الفترة هنا حسب النظام ومقارنة الفترة مع الاشهر التى في إعدادات أسلوب الاحتساب

            DateTime hiringDate;
            int noOfMonth;
            DAL.WorkFlow.VacationCalculationWay vacCalcWay;
            // The employee must exist, or the HiringDate access throws. A null hiring date becomes
            // DateTime's default, which gives a very large service length.
            DAL.WorkFlow.Employee employee = dbContext.Employees.FirstOrDefault(x => x.EmployeeCode == employeeCode);

            double vacationBalance = 0;

            hiringDate = employee.HiringDate.GetValueOrDefault();
            // Whole months of service from hiring to the current clock, plus one for any leftover
            // days. Hired on 2022-03-10 and checked on 2024-05-20, the first step gives 26 months.
            // Going back 26 months from now lands on 2022-03-20, 10 days after hiring, so
            // noOfMonth becomes 27. The result depends on DateTime.Now, not on vacationDate.
            noOfMonth = ((DateTime.Now.Year - hiringDate.Year) * 12) + DateTime.Now.Month - hiringDate.Month;
            if (((DateTime.Now.AddMonths(-noOfMonth)) - hiringDate).Days > 0)
            {
                noOfMonth = noOfMonth + 1;
            }

            // الحصول على كائن أسلوب احتساب الإجازة
            vacCalcWay = dbContext.VacationCalculationWays.FirstOrDefault(x => x.VacationCalcCode == employee.VacationCalcCode);

            // A limit of 9999 makes the check pass at once, in either tier.
            if (vacCalcWay.Months1 == 9999)
            {
                return true;
            }
            // التحقق إذا كانت الفترة الأولى في إعدادات أسلوب الإحتساب تحتوي على مصدر رصيد
            if (vacCalcWay.Months1 != null && noOfMonth <= vacCalcWay.Months1)
            {
                vacationBalance = GetCalculationWayBalance(employeeCode, vacationDate, vacationBalanceSource);
            }
            else
            {
                if (vacCalcWay.Months2 == 9999)
                {
                    return true;
                }
                // التحقق إذا كانت الفترة الثانية في إعدادات أسلوب الإحتساب تحتوي على مصدر رصيد
                if (vacCalcWay.Months2 != null && noOfMonth <= vacCalcWay.Months2)
                {
                    vacationBalance = GetCalculationWayBalance(employeeCode, vacationDate, vacationBalanceSource);
                }
                else
                {
                    return true;
                }
            }

            if (vacationBalance == 0)
            {
                return false;
            }

            // The repository is built from this instance's connection string and language.
            CombinedVacationsRequestRepository combReq = new CombinedVacationsRequestRepository(this.ConnectionString, this.LanguageId);
            double count = combReq.GetVacationCount(employeeCode, vacationCollectCode);
            // Equality also fails the check: a balance of 5 with 5 counted vacations returns
            // false.
            if (count >= vacationBalance)
            {
                return false;
            }

            return true;
        }



        private double GetCalculationWayBalance(int employeeCode, DateTime vacationDate, int vacationBalanceSource)
        {
            // Returns the annual balance as of the day before vacationDate, from the configured
            // source. A source matching neither branch leaves 0.
            double balance = 0;

            // التحقق إذا كان مصدر الرصيد هو شهر استحقاق الإجازة
            if (vacationBalanceSource == (int)BalanceSource.VacationDue)
            {

                int year, currentMonth;
                CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, vacationDate, "", out year, out currentMonth);

                // Passing currentMonth − 1 and day − 1 means 2024-05-10 reads April's cumulative
                // balance plus 9/30 of May's accrual, less May's consumption and discount.
                int month = currentMonth - 1;
                int days = vacationDate.Day - 1;
                balance = GetBalanceByVacationDue(year, employeeCode, (int)Models.WorkFlowModel.VacationCollectCode.AnnualVacationCode, month, days, vacationDate);
            }

            // التحقق إذا كان مصدر الرصيد هو جدول الأرصدة
            if (vacationBalanceSource == (int)BalanceSource.VacationsBalances)
            {
                List<VacationsBalancesModel> Empvacbalances = this.GetEmployeeVacationBalances(employeeCode);
                // If WFMonthOfEndYear is missing, FirstOrDefault returns null and the ConfigValue
                // access throws.
                int monthOfEndYear = Convert.ToInt32(dbContext.ConfigParameters.Where(p => p.ConfigKey == "WFMonthOfEndYear").FirstOrDefault().ConfigValue);
                // Passes VacationCalcPeriod.SystemMonth cast to int, which
                // GetEmployeeVacationBalanceProfile reads as a MonthType. The resulting TAnnual is
                // rounded to 3 decimals.
                VacationsBalancesModel VacBal = GetEmployeeVacationBalanceProfile(Empvacbalances, vacationDate, "", null, (int)VacationCalcPeriod.SystemMonth, monthOfEndYear);
                if (VacBal != null)
                {
                    balance = Math.Round((VacBal.TAnnual.GetValueOrDefault()), 3);
                }
            }

            return balance;
        }

        #endregion

        #region Vacation Balances

        //حساب الرصيد المستحق للموظف لشريط المعلومات عن الموظف
        public VacationsBalancesModel GetEmployeeVacationBalanceProfile(List<VacationsBalancesModel> vacationsBalances, DateTime requestDate, string requestDateHijri, int? endContractMonth, int monthType, int monthOfEndYear)
        {
            // Returns the VacationsBalances row for the month monthType selects. The year comes
            // from the request date, but SystemMonth uses the current clock's month, so a past
            // request date pairs its year with today's month. An unknown month type keeps month 1.
            // MonthOfEndContract with a null endContractMonth gives 0, which
            // GetEmpVacationsBalance answers with the year's period-1 row.
            int year, currentMonth;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out currentMonth);

            int month = 1;
            switch ((MonthType)monthType)
            {
                case MonthType.SystemMonth:  //تلقائيا بناء على الشهر الحالي                    
                    month = DateTime.Now.Month;
                    break;
                case MonthType.MonthOfEndYear: //تلقائيا بناء على شهر نهاية السنة                        
                    month = monthOfEndYear;
                    break;
                case MonthType.MonthOfEndContract: // بناء على شهر نهاية العقد
                    month = endContractMonth.GetValueOrDefault();
                    break;
            }
            return GetEmpVacationsBalance(vacationsBalances, monthOfEndYear, year, month);
        }

        //حساب الرصيد المستحق للموظف حسب رقم الموظف, السنة المراد حساب رصيدة فيها و فترة الأستحقاق من جدول الأرصدة 
        public VacationsBalancesModel GetEmployeeVacationBalance(int employeeCode, int pYear, int period)
        {
            // Returns one VacationsBalances row by employee, year and period. It is null when no
            // row matches and an empty model when the query fails.
            VacationsBalancesModel VacationsBalance;
            try
            {
                using (IDbConnection Con = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    StringBuilder sqlCommand = new StringBuilder();
                    sqlCommand.AppendLine("SELECT * From VacationsBalances");
                    sqlCommand.AppendLine("WHERE EmployeeCode=@EmployeeCode and PYear=@PYear and Period=@Period");
                    VacationsBalance = Con.Query<VacationsBalancesModel>(sqlCommand.ToString(), new
                    {
                        EmployeeCode = employeeCode,
                        PYear = pYear,
                        Period = period
                    }).FirstOrDefault();
                    Con.Close();
                }
            }
            catch (Exception)
            {
                VacationsBalance = new VacationsBalancesModel();
            }
            return VacationsBalance;
        }

        //جلب الأرصدة المستحقة للموظف في جدول الأرصدة بواسطة رقم الموظف
        public List<VacationsBalancesModel> GetEmployeeVacationBalances(int employeeCode)
        {
            // Returns all of the employee's VacationsBalances rows in query order. On failure it
            // returns an empty list, so callers cannot tell a failure from an employee with no
            // rows.
            List<VacationsBalancesModel> VacationsBalances;
            try
            {
                using (IDbConnection Con = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    StringBuilder sqlCommand = new StringBuilder();
                    sqlCommand.AppendLine(" SELECT * From VacationsBalances");
                    sqlCommand.AppendLine("WHERE EmployeeCode=@EmployeeCode");
                    VacationsBalances = Con.Query<VacationsBalancesModel>(sqlCommand.ToString(), new
                    {
                        EmployeeCode = employeeCode
                    }).ToList();
                    Con.Close();
                }
            }
            catch (Exception)
            {
                VacationsBalances = new List<VacationsBalancesModel>();
            }
            return VacationsBalances;
        }

        //حساب الرصيد المستحق للموظف لشريط المعلومات عن الموظف
        public double GetEmployeeVacationBalance(List<VacationsBalancesModel> vacationsBalances, DateTime requestDate, string requestDateHijri, int vacationCollectCode, DateTime vacationDateFrom, string vacationDateFromHijri, DateTime vacationDateTo, string vacationDateToHijri, int monthOfEndYear)
        {

            int vacBalanceCalcPeriod = GetcBalanceCalcPeriod(vacationCollectCode);
            int year, month;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out month);
            int days = 0;
            DateTime balanceDate = new DateTime();
            int currentMonth = 1;

            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            VacationsBalancesModel VacBal = GetEmpVacationsBalance(vacationsBalances, monthOfEndYear, year, currentMonth);

            // No matching period row returns 0 before the collect code is checked.
            if (VacBal == null)
                return 0;
            double balance = 0;
            switch (vacationCollectCode)
            {
                case (int)Models.WorkFlowModel.VacationCollectCode.AnnualVacationCode:
                    if (currentMonth == 0)// الرصيد الافتتاحى
                    {
                        balance = VacBal.PAnnual.GetValueOrDefault();
                    }
                    else
                    {
                        balance = VacBal.TAnnual.GetValueOrDefault();
                    }

                    if (days > 0)
                    {
                        // Example: TAnnual 12, DueAnnual 2.5 and days 12 give 12 + 2.5 / 30 × 12 =
                        // 13.
                        double dueAnu = (VacBal.DueAnnual.GetValueOrDefault() / 30) * days;
                        balance += dueAnu;
                    }
                    return (Math.Round(balance, 3));
                case (int)Models.WorkFlowModel.VacationCollectCode.PublicOffDaysCode:
                    if (currentMonth == 0)// الرصيد الافتتاحى
                    {
                        balance = VacBal.PDayOff.GetValueOrDefault();
                    }
                    else
                    {
                        balance = VacBal.TDayOff.GetValueOrDefault();
                    }
                    if (days > 0)
                    {
                        double dueDo = (VacBal.DueDayOff.GetValueOrDefault() / 30) * days;
                        balance += dueDo;
                    }
                    return (Math.Round(balance, 3));
                case (int)Models.WorkFlowModel.VacationCollectCode.HolidayVacationCode:
                    if (currentMonth == 0)// الرصيد الافتتاحى
                    {
                        balance = VacBal.PHolidays.GetValueOrDefault();
                    }
                    else
                    {
                        balance = VacBal.THolidays.GetValueOrDefault();
                    }
                    if (days > 0)
                    {
                        double dueHou = (VacBal.DueHolidays.GetValueOrDefault() / 30) * days;
                        balance += dueHou;
                    }
                    return (Math.Round(balance, 3));

                case (int)Models.WorkFlowModel.VacationCollectCode.OthervacationsCode:
                    if (currentMonth == 0)// الرصيد الافتتاحى
                    {
                        balance = VacBal.POther.GetValueOrDefault();
                    }
                    else
                    {
                        balance = VacBal.TOther.GetValueOrDefault();
                    }

                    if (days > 0)
                    {
                        double dueOt = (VacBal.DueOther.GetValueOrDefault() / 30) * days;
                        balance += dueOt;
                    }
                    return (Math.Round(balance, 3));

                default:
                    return 0;
            }
         
        }
        private VacationsBalancesModel GetEmpVacationsBalance(List<VacationsBalancesModel> vacationsBalances, int monthOfEndYear, int year, int currentMonth)
        {
            // Finds the row for currentMonth within the fiscal year ending in monthOfEndYear.
            // Month 0 returns period 1 of year, which serves as the opening balance.
            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                return vacationsBalances.Where(p => p.PYear == year && p.Period == 1).FirstOrDefault();
            }
            int monthOfBeginYear = monthOfEndYear + 1;
            // A monthOfEndYear of 12 makes the start month 13, which is folded back to 1; a fiscal
            // year starting in January simply reads year and currentMonth.
            monthOfBeginYear = (monthOfBeginYear == 13) ? 1 : monthOfBeginYear;
            if (monthOfBeginYear == 1)
            {
                return vacationsBalances.Where(p => p.PYear == year && p.Period == currentMonth).FirstOrDefault();
            }
            else if (monthOfBeginYear > currentMonth)
            {

                // A month before the fiscal start belongs to the later calendar year of a fiscal
                // year, chosen by today's month. With monthOfEndYear 6 (start month 7) and
                // currentMonth 3, a run in August returns period 3 of year + 1. A run in May
                // returns period 3 of year. The choice depends on DateTime.Now, not on the request
                // date.
                if (DateTime.Now.Month >= monthOfBeginYear)
                {
                    int NextPyear = year + 1;
                    vacationsBalances = vacationsBalances.Where(p => (p.Period >= monthOfBeginYear && p.PYear == year) || (p.Period <= currentMonth && p.PYear == NextPyear)).ToList();
                    return vacationsBalances.Where(x => x.Period == currentMonth && x.PYear == NextPyear).FirstOrDefault();
                }
                else
                {
                    int YearBefore = year - 1;
                    vacationsBalances = vacationsBalances.Where(p => (p.Period >= monthOfBeginYear && p.PYear == YearBefore) || (p.Period <= currentMonth && p.PYear == year)).ToList();
                    return vacationsBalances.Where(x => x.Period == currentMonth && x.PYear == year).FirstOrDefault();
                }
            }
            else
            {
                // A month at or after the fiscal start reads year itself: with a start month of 7,
                // currentMonth 9 returns period 9 of year.
                int YearBefore = year - 1;
                vacationsBalances = vacationsBalances.Where(p => (p.Period <= currentMonth && p.PYear == year) || (p.Period >= monthOfBeginYear && p.PYear == YearBefore)).ToList();
                return vacationsBalances.Where(x => x.Period == currentMonth && x.PYear == year).FirstOrDefault();
            }
        }

        // حساب رصيد الموظف من فترة الإصدار و مدة بقاءه على رأس العمل في حالة بداية خدمة نهائية
        public List<VacationsBalancesModel> GetEmployeeVacationBalanceFromStart(List<VacationsBalancesModel> vacationsBalances, DateTime requestDate, string requestDateHijri, int monthOfEndYear)
        {
            int year, currentMonth;
            // Returns every row of the fiscal year containing the request month, in input order.
            // With monthOfEndYear 6 (start month 7), a March 2024 request gives 2023 periods 7 to
            // 12 and 2024 periods 1 to 6. A September 2024 request gives 2024 periods 7 to 12 and
            // 2025 periods 1 to 6. A January start returns all rows of the request year.
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out currentMonth);

            int monthOfBeginYear = monthOfEndYear + 1;
            monthOfBeginYear = (monthOfBeginYear == 13) ? 1 : monthOfBeginYear;
            if (monthOfBeginYear == 1)
            {
                return vacationsBalances.Where(p => p.PYear == year).ToList();
            }
            else if (monthOfBeginYear > currentMonth)
            {
                int Pyear = year - 1;
                vacationsBalances = vacationsBalances.Where(p => (p.Period >= monthOfBeginYear && p.PYear == Pyear) || (p.Period < monthOfBeginYear && p.PYear == year)).ToList();
            }
            else
            {
                int Pyear = year + 1;
                vacationsBalances = vacationsBalances.Where(p => (p.Period >= monthOfBeginYear && p.PYear == year) || (p.Period < monthOfBeginYear && p.PYear == Pyear)).ToList();
            }
            return vacationsBalances;
        }
        //حساب الرصيد الافتتاحي من فترة الإصدار و مدة بقاءه على رأس العمل في حالة بداية خدمة نهائية
        public VacationsBalancesModel GetEmployeeVacationBalanceOpenBalance(List<VacationsBalancesModel> vacationsBalances, DateTime requestDate, string requestDateHijri, int monthOfEndYear)
        {

            int year, currentMonth;
            // Returns the row at the first period of the fiscal year containing the request month.
            // With monthOfEndYear 6, a March 2024 request gives period 7 of 2023. SingleOrDefault
            // throws if the list holds two such rows and returns null if it holds none.
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out currentMonth);
            int monthOfBeginYear = monthOfEndYear + 1;
            monthOfBeginYear = (monthOfBeginYear == 13) ? 1 : monthOfBeginYear;
            if (monthOfBeginYear > currentMonth)
            {
                year -= 1;
            }
            return vacationsBalances.SingleOrDefault(p => p.Period == monthOfBeginYear && p.PYear == year);
        }

        public double GetEmployeeWithOutVacationBalance(List<VacationsBalancesModel> vacationsBalances, DateTime requestDate,
            string requestDateHijri, DateTime vacationDateFrom, string vacationDateFromHijri, DateTime vacationDateTo,
            string vacationDateToHijri, int monthOfEndYear)
        {
            int year, month;
            // Sums all four types from the balances table, each resolved with its own configured
            // mode, and rounds the sum to 3 decimals. year, month, days, balanceDate and
            // currentMonth are shared ref variables across the four GetCalcVacationMonthYear
            // calls, so a mode that does not set one keeps the previous type's value. For example,
            // if annual uses the from-date mode (days 9, month 5) and dayoff the current-month
            // mode, dayoff reads currentMonth 5 and still adds 9 days.
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out year, out month);
            VacationsBalancesModel VacBal = new VacationsBalancesModel();
            int days = 0;
            DateTime balanceDate = new DateTime();
            int currentMonth = 1;
            int vacBalanceCalcPeriod = 0;
            double vacationsAnnual = 0;
            double vacationsPublicOff = 0;
            double vacationsHoliday = 0;
            double vacationsOther = 0;
            // Vacation Annual
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.AnnualVacationCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            // The null-coalescing empty model makes a missing period row read as zeros instead of
            // throwing.
            VacBal = GetEmpVacationsBalance(vacationsBalances, monthOfEndYear, year, currentMonth) ?? new VacationsBalancesModel();
            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsAnnual = VacBal.PAnnual.GetValueOrDefault();
            }
            else
            {
                vacationsAnnual = VacBal.TAnnual.GetValueOrDefault();
            }
            if (days > 0)
            {
                // Uses the same 30-day proration as GetEmployeeVacationBalance, with nothing
                // subtracted.
                double dueAnu = (VacBal.DueAnnual.GetValueOrDefault() / 30) * days;
                vacationsAnnual += dueAnu;
            }
            // Vacation PublicOff
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.PublicOffDaysCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            VacBal = GetEmpVacationsBalance(vacationsBalances, monthOfEndYear, year, currentMonth) ?? new VacationsBalancesModel();

            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsPublicOff = VacBal.PDayOff.GetValueOrDefault();
            }
            else
            {
                vacationsPublicOff = VacBal.TDayOff.GetValueOrDefault();
            }
            if (days > 0)
            {
                // Dayoff is also prorated over 30 days here, unlike the VacationDue path, which
                // uses the month's length.
                double dueDO = (VacBal.DueDayOff.GetValueOrDefault() / 30) * days;
                vacationsPublicOff += dueDO;
            }
            // Vacation Holiday
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.HolidayVacationCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            VacBal = GetEmpVacationsBalance(vacationsBalances, monthOfEndYear, year, currentMonth) ?? new VacationsBalancesModel();
            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsHoliday = VacBal.PHolidays.GetValueOrDefault();
            }
            else
            {
                vacationsHoliday = VacBal.THolidays.GetValueOrDefault();
            }
            if (days > 0)
            {
                double dueHO = (VacBal.DueHolidays.GetValueOrDefault() / 30) * days;
                vacationsHoliday += dueHO;
            }
            // Vacation Other
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.OthervacationsCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            VacBal = GetEmpVacationsBalance(vacationsBalances, monthOfEndYear, year, currentMonth) ?? new VacationsBalancesModel();
            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsOther = VacBal.POther.GetValueOrDefault();
            }
            else
            {
                vacationsOther = VacBal.TOther.GetValueOrDefault();
            }
            if (days > 0)
            {
                double dueOT = (VacBal.DueOther.GetValueOrDefault() / 30) * days;
                vacationsOther += dueOT;
            }
            return Math.Round(vacationsAnnual + vacationsPublicOff + vacationsHoliday + vacationsOther, 3);
        }

        /// <summary>
        /// This sums all four types, each from the VacationDue row of the year its own mode gives.
        /// The sum is not rounded.
        /// </summary>
        public double GetEmployeeWithOutVacationDueSeperated(int employeeCode, DateTime requestDate, string requestDateHijri, DateTime vacationDateFrom, string vacationDateFromHijri, DateTime vacationDateTo, string vacationDateToHijri)
        {

            int yearDue, currentMonthDue;
            CommonFunctions.GetYearMonthFromDate(AppBranchProperties.IsHijri, requestDate, requestDateHijri, out yearDue, out currentMonthDue);
            // The row of the request year; each type below reads the row of the year its mode
            // gives (the vacation date's year in the from-date and to-date modes).
            VacationDueModel empVacDue = GetVacationDue(employeeCode, yearDue);

            // A missing row for the request year returns 0 before any type is computed, even when
            // the modes would read other years' rows.
            if (empVacDue == null)
                return 0;


            // year also travels through the shared ref variables. A type whose mode does not set
            // the year reads the row for the year the previous type left.
            int year = 0, month = 0, currentMonth = 1, days = 0;
            DateTime balanceDate = new DateTime();
            int vacBalanceCalcPeriod = 0;
            double vacationsAnnual = 0;
            double vacationsPublicOff = 0;
            double vacationsHoliday = 0;
            double vacationsOther = 0;

            year = yearDue;
            month = currentMonthDue;
            // The flag also decides, in the holiday step below, where holiday counting starts.
            bool showBalanceConsideringEmpAssignDate = Convert.ToBoolean(AppBranchProperties.GetConfigParameter("Wf_DisplayVacationsBalanceDependsOnStartEndPeriod").ConfigValue);
            if (showBalanceConsideringEmpAssignDate) // حساب الراتب من تاريخ بداية الفترة او بداية العقد
            {
                if (balanceDate != new DateTime())
                {
                    days = GetDayesCountDependsOnStartPeriod(balanceDate);
                }
            }

            // Vacation Annual
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.AnnualVacationCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                 vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            // Each type re-reads the row for the year its mode leaves. A missing row becomes an
            // empty model and reads zeros.
            empVacDue = GetVacationDue(employeeCode, year) ?? new VacationDueModel();

            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsAnnual = empVacDue.Open_Balanc.GetValueOrDefault();
            }
            else
            {
                vacationsAnnual = GetAnnualBalanceByMonth(currentMonth, empVacDue);
            }
            // The partial month follows GetBalanceByVacationDue: a 30-day share of the next
            // month's accrual, less that month's consumption and discount.
            if (days > 0)
            {
                double annual = GetAnnualByMonth(currentMonth + 1, empVacDue);
                double consumeAnnual = GetConsumeAnnualByMonth(currentMonth + 1, empVacDue);
                double discountAnnual = GetDiscountAnnualByMonth(currentMonth + 1, empVacDue);
                double dueAnu = (annual / 30) * days;
                vacationsAnnual = vacationsAnnual + dueAnu - consumeAnnual - discountAnnual;
            }

            // Vacation PublicOff
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.PublicOffDaysCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                 vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            empVacDue = GetVacationDue(employeeCode, year) ?? new VacationDueModel();

            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsPublicOff = empVacDue.PYB2.GetValueOrDefault();
            }
            else
            {
                vacationsPublicOff = GetDayoffBalanceByMonth(currentMonth, empVacDue);
            }
            if (days > 0)
            {
                double dayoff = GetDayoffByMonth(currentMonth + 1, empVacDue);
                double consumeDayoff = GetConsumeDayoffByMonth(currentMonth + 1, empVacDue);
                double discountDayoff = GetDiscountDayoffByMonth(currentMonth + 1, empVacDue);
                // Dayoff proration uses the next month's length from CommonFunctions.GetMonthDays.
                double diffMonthDays = CommonFunctions.GetMonthDays(currentMonth + 1);
                double dueDo = (dayoff / diffMonthDays) * days;
                vacationsPublicOff = vacationsPublicOff + dueDo - consumeDayoff - discountDayoff;
            }
            // Vacation Holiday
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.HolidayVacationCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                 vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            empVacDue = GetVacationDue(employeeCode, year) ?? new VacationDueModel();

            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsHoliday = empVacDue.PYB3.GetValueOrDefault();
            }
            else
            {
                vacationsHoliday = GetHolidayBalanceByMonth(currentMonth, empVacDue);
            }

            // Holiday days are counted from HolidaysMap up to balanceDate. When this type's mode
            // sets no date, balanceDate may be carried over from an earlier type.
            if (showBalanceConsideringEmpAssignDate) // حساب الراتب من تاريخ بداية الفترة او بداية العقد
            {
                if (days > 0)
                {
                    double holiday = GetHolidayByMonthByStartAndEndPeriod(balanceDate);
                    vacationsHoliday += holiday;

                }
            }
            else
            {
                if (days > 0)
                {
                    double holiday = GetHolidayByMonth(balanceDate);
                    vacationsHoliday += holiday;

                }
            }
            // Vacation Other
            vacBalanceCalcPeriod = GetcBalanceCalcPeriod((int)Models.WorkFlowModel.VacationCollectCode.OthervacationsCode);
            GetCalcVacationMonthYear(vacationDateFrom, vacationDateFromHijri, vacationDateTo, vacationDateToHijri,
                 vacBalanceCalcPeriod, ref year, ref month, ref days, ref balanceDate, ref currentMonth);
            empVacDue = GetVacationDue(employeeCode, year) ?? new VacationDueModel();

            if (currentMonth == 0)// الرصيد الافتتاحى
            {
                vacationsOther = empVacDue.PYB4.GetValueOrDefault();
            }
            else
            {
                vacationsOther = GetFourthBalanceByMonth(currentMonth, empVacDue);
            }
            if (days > 0)
            {
                // As in GetBalanceByVacationDue, the next month's FourthBalance column is the
                // accrual basis for the 30-day share.
                double fourth = GetFourthBalanceByMonth(currentMonth + 1, empVacDue);
                double consumeFourth = GetConsumeFourthByMonth(currentMonth + 1, empVacDue);
                double discountFourth = GetDiscountFourthByMonth(currentMonth + 1, empVacDue);
                double dueFou = (fourth / 30) * days;
                vacationsOther = vacationsOther + dueFou - consumeFourth - discountFourth;
            }

            return (vacationsAnnual + vacationsPublicOff + vacationsHoliday + vacationsOther);
        }
        #endregion
    }
}
