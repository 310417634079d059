/*
 * Renders the employee status statistics page with the current transaction period. The period is
 * derived from a configured start day. Its begin and end dates go to the view as year-month-day
 * strings.
 */
using BLL.Base;
using BLL.ConsolidatedDashboard.Payroll;
using ERPWeb.Controllers;
using Models.Base;
using Models.ConsolidatedDashboard;
using System;
using System.Web.Mvc;
using ERPWeb.Helper;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class EmployeesStatusStaticsController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewConsolidatedCostsOfEmployeesOnAGraph))
                return View(UnAuthorized);

            var beginDate = DtBeginDate(out DateTime endDate);
            // Month and day are not zero-padded, so the fifth of March appears as "-3-5" at the
            // end.
            ViewBag.BeginDate = beginDate.Year.ToString() + "-" + beginDate.Month.ToString() + "-" + beginDate.Day.ToString();
            ViewBag.EndDate = endDate.Year.ToString() + "-" + endDate.Month.ToString() + "-" + endDate.Day.ToString();
            return View();
        }

        /// <summary>
        /// Returns the period start and gives back the period end as an out value: the day before
        /// the same day one month later.
        /// </summary>
        private DateTime DtBeginDate(out DateTime dtEndDate)
        {          
            // WFStartPeriodTransaction holds the day of the month on which a period begins;
            // Convert.ToInt32 throws if it is not numeric.
            var num = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            var day = Convert.ToInt32(DateTime.Now.Day);
            DateTime date;
            // If today falls before the start day, the current period began last month. For
            // example, with start day 25 and today the 10th, the period runs from the 25th of last
            // month to the 24th of this month.
            if (num > day)
            {
                DateTime dt1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
                // Math.Min clamps the start day to the length of the previous month, so a start
                // day of 31 becomes 30 after a 30-day month.
                date = new DateTime(dt1.Year, dt1.Month, Math.Min(num, DateTime.DaysInMonth(dt1.Year, dt1.Month)));
                DateTime dt2 = date.AddMonths(1);
                dtEndDate = dt2.AddDays(-1.00);
            }
            else
            { 
                // Otherwise the period began this month on the start day. With start day 1 it runs
                // from the 1st to the last day of the month.
                date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, num); 
                DateTime dt2 = date.AddMonths(1);
                dtEndDate = dt2.AddDays(-1.00);
            }

            return date;
        }

    }
}
