/*
 * Serves a Google Charts dashboard: Index and Details render the dashboard category pages,
 * DetailsCharts renders the chart area of one category, and the remaining public actions each
 * return either one chart or one headline number as a partial view. Every chart action follows the
 * same path: load the chart's stored definition by chartCode, compute a reporting window through
 * GetDateRange, query an operations or payroll repository for a DataTable, reshape it into chart
 * rows, fill the chart's option template with localized strings, and pick a partial view from the
 * chart type. The single-value actions skip the chart definition and pass a formatted string to
 * the shared _EmptyView partial. Every date window comes from the latest closing year and period
 * read from the database, combined with the StartPeriodTransaction setting read in the
 * constructor. Exceptions inside the chart and value actions are logged and returned as a JSON
 * error object rather than an error page.
 */
using BLL.Base;
using BLL.Common;
using BLL.Dashboard.GoogleDashboard;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Resources;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Builds a new repository for every call, passing the inherited ConnectionString and
    /// CurrentLanguage, so localized labels and data always follow the language of the current
    /// request and no repository state is kept between actions.
    /// </summary>
    public class GeneralDashboardController : BaseController
    {
        /// <summary>
        /// Only StartPeriodTransaction is filled here; it feeds every GetDateRange call and is also
        /// passed straight to the per-month hire and resignation query.
        /// </summary>
        public ClosingModel ClosingDate { get; set; }

        /// <summary>
        /// ASP.NET MVC creates a controller for each request by default, so this configuration
        /// lookup runs once per request, before any action.
        /// </summary>
        public GeneralDashboardController()
        {
            // Convert.ToInt32 of the stored string turns a null value into 0 and throws
            // FormatException on text that is not a number; that exception happens while the
            // controller is being built, outside any action's try/catch.
            ClosingDate = new ClosingModel
            {
                StartPeriodTransaction = Convert.ToInt32(CommonHelper.GetConfigParameter(ConfigCode.WFStartPeriodTransaction).ConfigValue)
            };
        }

        /// <summary>
        /// Landing page of the dashboard, which lists the categories and seeds the year and month
        /// filters from the current closing period.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            // On failure the action returns the inherited UnAuthorized object through View instead
            // of the category list.
            if (CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex))
            {
                // Categories are read in the request's language, so the names shown in the list
                // are already localized.
                List<GoogleDashboardCategoryModel> listGoogleDashboardCategories = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetGoogleDashboardCategories();

                // Zero year and month mean "no choice made", and the financial flag is set, so the
                // range model picks its defaults from the closing data; the view then starts its
                // filters at that year and month.
                DashboardChartDateRangeModel dateRange = GetDateRange(0, 0, true);
                ViewBag.Year = dateRange.Year;
                ViewBag.Month = dateRange.Month;

                return View(listGoogleDashboardCategories);
            }
            return View(UnAuthorized);
        }
        /// <summary>
        /// Shows one category, identified by an id that is encrypted in the URL rather than passed
        /// as a plain number.
        /// </summary>
        public ActionResult Details(string code)
        {
            if (CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex))
            {
                GoogleDashboardRepository googleDashboardRepository = new GoogleDashboardRepository(ConnectionString, CurrentLanguage);
                // A null or empty code becomes id 0 without decryption; otherwise the decrypted
                // text must parse as an integer, and because this action has no try/catch a bad
                // code raises an exception straight to the caller.
                int dashboardCategoryId = string.IsNullOrEmpty(code) ? 0 : Convert.ToInt32(EncryptionManager.DecryptUrl(code.ToString()));

                // The loaded category, or whatever the repository returns for id 0, becomes the
                // view model unchanged.
                GoogleDashboardCategoryModel googleDashboardCategory = googleDashboardRepository.GetGoogleDashboardCategory(dashboardCategoryId);

                return View(googleDashboardCategory);
            }
            return View(UnAuthorized);
        }
        /// <summary>
        /// Partial that draws the charts of one category for the chosen location, year and month;
        /// unlike Details it takes the plain category id, not an encrypted code.
        /// </summary>
        public ActionResult DetailsCharts(int categoryCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            if (CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex))
            {
                GoogleDashboardRepository googleDashboardRepository = new GoogleDashboardRepository(ConnectionString, CurrentLanguage);
                // The same repository lookup as Details, but keyed directly by the integer id.
                GoogleDashboardCategoryModel googleDashboardCategory = googleDashboardRepository.GetGoogleDashboardCategory(categoryCode);

                // The null-conditional call skips the filter step when no category comes back, so
                // the partial then receives a null model instead of throwing here.
                googleDashboardCategory?.SetLocationYearMonth(locationCode, year, month);

                // The filters copied onto the category just above travel with it into the
                // _DetailsCharts partial.
                return PartialView("_DetailsCharts", googleDashboardCategory);
            }
            return View(UnAuthorized);
        }

        #region  Operations

        /// <summary>
        /// Operations chart of employee counts per location; unlike the other operations charts it
        /// takes no locationCode, so it always covers every location.
        /// </summary>
        public ActionResult GetEmployeesCountByLocation(int chartCode, int year = 0, int month = 0)
        {
            try
            {
                // The chart definition supplies three things used below: the Options format
                // template, the ResourcesArray that fills its placeholders, and the ChartType that
                // chooses the partial view.
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                // Operations charts pass false for the financial flag, while the payroll actions
                // pass true; the flag only changes how the range model builds the window.
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                DataTable dt = operationsChartsRepository.GetEmployeesCountByLocation(dateRange.StartDate, dateRange.EndDate);

                // Turns the table into a jagged object array for the chart, using the two
                // localized resource strings as column labels, so the chart text follows the
                // request's language.
                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Location, GoogleDashboardRes.EmployeesCount);

                // Using chartCode as the chart id gives every chart on a page its own id, so
                // several partials can be drawn side by side.
                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray),
                    ChartData = chartData
                };

                // The partial view path depends only on the stored ChartType, so changing a
                // chart's type in the database switches the view without touching this action.
                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                // ex.ToString() logs the message together with the stack trace, and the last
                // argument records which action failed.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetEmployeesCountByLocation");
                // The client receives success=false and one generic localized message, never the
                // exception details.
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Gender breakdown of employees for one location in the chosen window; a locationCode of 0
        /// is passed through to the repository unchanged.
        /// </summary>
        public ActionResult GetMaleFemaleCount(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                // Location plus start and end dates is the filter pattern shared by most
                // operations queries.
                DataTable dt = operationsChartsRepository.GetMaleFemaleCount(locationCode, dateRange.StartDate, dateRange.EndDate);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Gender, GoogleDashboardRes.EmployeesCount);

                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetMaleFemaleCount");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Employee count grouped by division, with the same location and date filters as the
        /// gender chart.
        /// </summary>
        public ActionResult GetEmployeesCountByDivision(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                DataTable dt = operationsChartsRepository.GetEmployeesCountByDivision(locationCode, dateRange.StartDate, dateRange.EndDate);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Division, GoogleDashboardRes.EmployeesCount);

                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetEmployeesCountByDivision");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// New hires and resignations per location, producing three columns per row: the location
        /// label, then one value series for each.
        /// </summary>
        public ActionResult GetNewHireAndResignationPerLocation(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                DataTable dt = operationsChartsRepository.GetNewHireAndResignationPerLocation(locationCode, dateRange.StartDate, dateRange.EndDate);

                // Three labels are passed because this table has a category column and two value
                // columns.
                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Locations, GoogleDashboardRes.NewHire, GoogleDashboardRes.Resignation);

                // If the chart has no resources, a ten-element array of null strings takes their
                // place; string.Format writes a null argument as an empty string, so placeholders
                // {0} through {9} become empty text instead of throwing.
                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray ?? new string[10]),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNewHireAndResignationPerLocation");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Monthly hires and resignations for a whole year, so the query uses the window's Year and
        /// the configured start period rather than start and end dates.
        /// </summary>
        public ActionResult GetNewHireAndResignationPerMonth(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                // ClosingDate.StartPeriodTransaction comes from the constructor's configuration
                // read, so the month sequence for the year follows that setting.
                DataTable dt = operationsChartsRepository.GetNewHireAndResignationPerMonth(locationCode, dateRange.Year, ClosingDate.StartPeriodTransaction);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Locations, GoogleDashboardRes.NewHire, GoogleDashboardRes.Resignation);

                // The fallback here is a single null string, so only placeholder {0} becomes empty
                // text.
                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray ?? new string[1]),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNewHireAndResignationPerMonth");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Monthly turnover series that starts from the window's StartDate; the window's EndDate is
        /// not passed on to this query.
        /// </summary>
        public ActionResult GetTurnOverPerMonth(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                // Only the start date and location reach the repository, so how many months follow
                // is decided there.
                DataTable dt = operationsChartsRepository.GetTurnOverPerMonth(locationCode, dateRange.StartDate);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.YearMonth, GoogleDashboardRes.MonthlyTurnover);

                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray ?? new string[1]),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetTurnOverPerMonth");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        #endregion  Operations

        #region  Payroll

        /// <summary>
        /// Payroll chart of net and gross salary per location; like every payroll action it checks
        /// authorization first and runs GetDateRange with the financial flag.
        /// </summary>
        public ActionResult GetLocationsSalaries(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            // The check sits before the try, so an unauthorized request returns the UnAuthorized
            // view result and no error is logged.
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                // With the financial flag set, the window is read below through its Year and Month
                // rather than its start and end dates.
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                // The query is filtered by year and month only, so the chart covers every
                // location.
                DataTable dt = operationsChartsRepository.GetLocationsSalaries(dateRange.Year, dateRange.Month);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Locations, GoogleDashboardRes.NetSalary, GoogleDashboardRes.GrossSalary);

                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetLocationsSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Net salary series by year and month for one location, ending at the chosen financial
        /// year and month.
        /// </summary>
        public ActionResult GetNetSalaryPerMonth(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                // The window's Year and Month, with the location, are the only filters sent to the
                // payroll repository.
                DataTable dt = operationsChartsRepository.GetNetSalaryPerMonth(locationCode, dateRange.Year, dateRange.Month);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.YearMonth, GoogleDashboardRes.NetSalary);

                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNetSalaryPerMonth");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Net salaries grouped by division for one location and financial month.
        /// </summary>
        public ActionResult GetDivisionsNetSalaries(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                DataTable dt = operationsChartsRepository.GetDivisionsNetSalaries(locationCode, dateRange.Year, dateRange.Month);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Division, GoogleDashboardRes.NetSalary);

                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetDivisionsSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }



        /// <summary>
        /// Net salaries per location for the financial month; the data are labelled with the
        /// Division and NetSalary resource strings.
        /// </summary>
        public ActionResult GetLocationsNetSalaries(int chartCode, byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                DashboardChartModel dashboardChart = new GoogleDashboardRepository(ConnectionString, CurrentLanguage).GetDashboardChart(chartCode);
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                // Like GetLocationsSalaries, this query gets year and month but no location.
                DataTable dt = operationsChartsRepository.GetLocationsNetSalaries(dateRange.Year, dateRange.Month);

                object[][] chartData = dt.ConvertToGoogleDataTable(GoogleDashboardRes.Division, GoogleDashboardRes.NetSalary);

                GoogleChartModel model = new GoogleChartModel
                {
                    GoogleChartId = chartCode.ToString(),
                    ChartOptions = string.Format(dashboardChart.Options, dashboardChart.ResourcesArray),
                    ChartData = chartData
                };

                return PartialView(ReturnBarOrColumnView(dashboardChart), model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetDivisionsSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        #endregion  Payroll

        #region  Data

        /// <summary>
        /// Headline value tile: the total headcount for the location and window, rendered as text
        /// through the shared _EmptyView partial.
        /// </summary>
        public ActionResult GetHeadcount(byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                // The repository returns a single integer, so this action makes no table
                // conversion and reads no chart definition.
                int res = operationsChartsRepository.GetHeadcount(locationCode, dateRange.StartDate, dateRange.EndDate);

                // The "n0" format adds group separators and no decimals under the current culture,
                // e.g. 12345 becomes "12,345" in English.
                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n0}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetHeadcount");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline count of HR employees for the location and window, formatted the same way as
        /// the headcount tile.
        /// </summary>
        public ActionResult GetHrCount(byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                int res = operationsChartsRepository.GetHrCount(locationCode, dateRange.StartDate, dateRange.EndDate);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n0}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetMaleCount");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline HR share of the headcount for the location and window.
        /// </summary>
        public ActionResult GetHrPrecentage(byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                var result = operationsChartsRepository.GetHrPrecentage(locationCode, dateRange.StartDate, dateRange.EndDate);

                // The repository value is treated as a fraction: it is multiplied by 100 and shown
                // with two decimals and a percent sign, e.g. 0.125 becomes "12.50%".
                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n}%", (result * 100)));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetFemaleCount");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline count of locations; it takes no filters and does not call GetDateRange, so the
        /// closing period is not read.
        /// </summary>
        public ActionResult GetLocationsCount()
        {
            try
            {
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                // The value is not restricted by location or date, so it is the same for every
                // filter choice.
                int res = operationsChartsRepository.GetLocationCount();

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n0}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetLocationsCount");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline turnover rate for the location and window, scaled to a percentage the same way
        /// as the HR share, e.g. 0.08 becomes "8.00%".
        /// </summary>
        public ActionResult GetTurnover(byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                var result = operationsChartsRepository.GetTurnover(locationCode, dateRange.StartDate, dateRange.EndDate);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n}%", (result * 100)));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetTurnover");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline count of new hires in the location and window.
        /// </summary>
        public ActionResult GetNewHire(byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                int res = operationsChartsRepository.GetNewHire(locationCode, dateRange.StartDate, dateRange.EndDate);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n0}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNewHire");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline count of resignations in the location and window.
        /// </summary>
        public ActionResult GetResignation(byte locationCode = 0, int year = 0, int month = 0)
        {
            try
            {
                OperationsChartsRepository operationsChartsRepository = new OperationsChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, false);

                int res = operationsChartsRepository.GetResignation(locationCode, dateRange.StartDate, dateRange.EndDate);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n0}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetResignation");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline gross salary total for the location and financial month; like the other payroll
        /// tiles it checks authorization before the try.
        /// </summary>
        public ActionResult GetGrossSalaries(byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                int res = operationsChartsRepository.GetGrossSalaries(locationCode, dateRange.Year, dateRange.Month);

                // The "n" format gives two decimals even though the value is an integer, e.g.
                // 1500000 becomes "1,500,000.00".
                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetGrossSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline net salary total for the location and financial month, formatted like the gross
        /// total.
        /// </summary>
        public ActionResult GetNetSalaries(byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                int res = operationsChartsRepository.GetNetSalaries(locationCode, dateRange.Year, dateRange.Month);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNetSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline tax total for the location and financial month.
        /// </summary>
        public ActionResult GetTaxes(byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                int res = operationsChartsRepository.GetTaxes(locationCode, dateRange.Year, dateRange.Month);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNetSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline employee share of social insurance for the location and financial month.
        /// </summary>
        public ActionResult GetSocialInsuranceEmployee(byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                int res = operationsChartsRepository.GetSocialInsuranceEmployee(locationCode, dateRange.Year, dateRange.Month);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNetSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Headline company share of social insurance for the location and financial month.
        /// </summary>
        public ActionResult GetSocialInsuranceCompany(byte locationCode = 0, int year = 0, int month = 0)
        {
            if (!CommonHelper.CheckAuthorization(Authorization.GeneralDashboardIndex)) return View(UnAuthorized);
            try
            {
                PayrollChartsRepository operationsChartsRepository = new PayrollChartsRepository(ConnectionString, CurrentLanguage);
                DashboardChartDateRangeModel dateRange = GetDateRange(year, month, true);

                int res = operationsChartsRepository.GetSocialInsuranceCompany(locationCode, dateRange.Year, dateRange.Month);

                return PartialView("~/Views/Shared/GoogleCharts/_EmptyView.cshtml", string.Format("{0:n}", res));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "GetNetSalaries");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        #endregion  Data

        /// <summary>
        /// Builds the reporting window used by every filtered action from the requested year and
        /// month, the configured start period and the latest closing period; it queries the
        /// database again on each call, so each partial on a page makes its own lookup.
        /// </summary>
        private DashboardChartDateRangeModel GetDateRange(int year, int month, bool isFinancial = false)
        {
            CommonFunctionRepository commonFunctionRepository = new CommonFunctionRepository(ConnectionString, CurrentLanguage);
            // Fetches the latest closed year and period through the configuration-driven lookup,
            // with true as its flag.
            ClosingModel gpr = commonFunctionRepository.GetMaxClosingYearMonthByConfig(true);

            // Must run before CloseDate is read on the next line, which depends on the value this
            // call fills in.
            gpr.FillCloseDate();

            // A missing CloseDate becomes DateTime.MinValue through GetValueOrDefault, and Period
            // is cast to int before being passed; how these values and the zero defaults for year
            // and month combine into the window is decided by the range model.
            return new DashboardChartDateRangeModel(year, month, ClosingDate.StartPeriodTransaction, gpr.PYear, (int)gpr.Period, gpr.CloseDate.GetValueOrDefault(), isFinancial);
        }

        /// <summary>
        /// Maps a chart definition to the shared partial view that draws it.
        /// </summary>
        private static string ReturnBarOrColumnView(DashboardChartModel dashboardChart)
        {
            // ChartType is stored as an integer, so each case casts the enum member to int before
            // comparing.
            switch (dashboardChart.ChartType)
            {
                case (int)GoogleDashboardChartType.PieChart:
                    return "~/Views/Shared/GoogleCharts/_PieChart.cshtml";

                case (int)GoogleDashboardChartType.HorizontalBarChart:
                    return "~/Views/Shared/GoogleCharts/_ColumnChart.cshtml";

                case (int)GoogleDashboardChartType.VerticalColumnChart:
                    return "~/Views/Shared/GoogleCharts/_BarChart.cshtml";

                // Any type not listed, such as a value added to the enum later, falls back to the
                // _EmptyView partial, which is the same view the headline value actions use for
                // their text.
                default:
                    return "~/Views/Shared/GoogleCharts/_EmptyView.cshtml";
            }
        }
    }
}
