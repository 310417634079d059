/*
 * Provides the Payroll dashboard page and the JSON data behind its charts. Each POST chart action
 * creates its own repository from the controller's connection string and current language, builds
 * a filter from the request and, in all but GetServiceChargeRates, from the current user's
 * sections, employees or locations, and returns the repository's rows as JSON. Every chart action
 * catches any exception and returns an empty list of the matching model type, so the chart shows
 * no data rather than an error. The actions share no state beyond the current user and the
 * connection settings from the base controller.
 */
using BLL.Base;
using BLL.Common;
using BLL.Dashboard.Payroll;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web.Mvc;
 

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class PayrollDashboardController : BaseController
    {
        #region --Methods--

        [Audit]
        public ActionResult Index()
        {
            // The view is rendered only when the authorization check passes; otherwise the
            // UnAuthorized view is returned.
            return !CheckAuthorization(7012) ? View(UnAuthorized) : View();
        }


        [HttpPost]
        public ActionResult GetEmployeesCostDistributionStatistics(int distributionLevel, int pYear, int? period, int? drillDownFlag, int? fieldCode, string code, bool isTotalSalary)
        {
            try
            {
                // Repositories are created for each request rather than injected, and they take
                // the connection string and language of the current request.
                var employeesCostDistributionRepository = new EmployeesCostDistributionRepository(ConnectionString, CurrentLanguage);

                var securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);

                // The user's visible employee codes are joined into one comma-separated string,
                // for example codes 5 and 9 become "5,9". The full-option set is built the same
                // way, and the repository receives both.
                var allEmployeeCodes = string.Join(",", securityRepository.GetAllUserEmployees(CurrentUser.UserCode));

                var allEmployeeFullOptionCodes = string.Join(",", securityRepository.GetAllUserEmployeesFullOption(CurrentUser.UserCode));

                // The user's location codes are passed in the same comma-separated form.
                var userLocationCodes = string.Join(",", CurrentUser.UserLocations.Select(x => x.LocationCode).ToList());

                List<ChartModel> list;

                // A non-null drillDownFlag selects the overload that also takes the drill-down
                // level, the field code and the code, where a null fieldCode becomes 0. Without
                // the flag, the distribution is computed at the top level.
                if (drillDownFlag != null)
                {
                    // A null user LocationCode is passed as 0 because of GetValueOrDefault.
                    list = employeesCostDistributionRepository.GetEmployeesCostDistributionStatistics(allEmployeeFullOptionCodes, allEmployeeCodes, distributionLevel, CurrentUser.LocationCode.GetValueOrDefault(), pYear, period, drillDownFlag.Value,
                        fieldCode == null ? 0 : Convert.ToInt32(fieldCode), code, isTotalSalary, userLocationCodes);
                }
                else
                {
                    list = employeesCostDistributionRepository.GetEmployeesCostDistributionStatistics(allEmployeeFullOptionCodes, allEmployeeCodes, distributionLevel, CurrentUser.LocationCode.GetValueOrDefault(), pYear, period, isTotalSalary, userLocationCodes);
                }

                return Json(list);
            }
            catch (Exception)
            {
                // Any failure, including in the security lookups, yields an empty chart list, and
                // the exception is not logged.
                var result = new List<ChartModel>();
                return Json(result);
            }
        }

 

        [HttpPost]
        public ActionResult GetServiceChargeRates(int pYear)
        {
            try
            {

                var serviceChargesRepository = new ServiceChargeRatesRepository(ConnectionString, CurrentLanguage);
                var serviceChargeRateList = serviceChargesRepository.GetServiceChargeRates(pYear);

                // The month lookup is loaded only when there are rows to label.
                if (serviceChargeRateList.Any())
                {
                    var months = CommonHelper.GetMonths();

                    foreach (var model in serviceChargeRateList)
                    {
                        // Single requires exactly one month whose LookupCode equals the row's
                        // Period. If there is none, or more than one, it throws, and the catch
                        // below turns the whole answer into an empty list.
                        model.MonthName = months.Single(p => p.LookupCode == model.Period).LookupName;
                    }
                }

                return Json(serviceChargeRateList);
            }
            catch (Exception)
            {
                var result = new List<ServiceChargeRatesModel>();
                return Json(result);
            }
        }


        [HttpPost]
        public ActionResult GetEndOfService(int pYear)
        {
            try
            {
                // The end-of-service filter uses only the user's sections, employees and the year,
                // without the full-option employee codes.
                var searchModel = new DashboardModelSearch
                {
                    SectionCodes = string.Join(",", CurrentUser.UserSections),
                    Year = pYear,
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                };

                var employeeEndOfServiceRepository = new EmployeeEndOfServiceRepository(ConnectionString, CurrentLanguage);
                var chartList = employeeEndOfServiceRepository.GetEmployeeEndOfService(searchModel);
                return Json(chartList);
            }
            catch (Exception)
            {
                var result = new List<ChartModel>();
                return Json(result);
            }
        }


        [HttpPost]
        public ActionResult GetMonthlyLoansStatistics(int pYear, string sectionCodes)
        {
            try
            {
                // The user's section codes are converted to strings so they can be compared with
                // the codes parsed from the request.
                var userSectionCodes = CurrentUser.UserSections.Select(s => Convert.ToString(s)).ToList();

                // Requested codes are trimmed, kept only if the user owns them, and deduplicated.
                // For example, with user sections 1 and 2, the input "2, 3,2" becomes "2". If none
                // remain, an empty chart is returned without querying, so the query never goes
                // beyond the user's sections.
                if (!string.IsNullOrEmpty(sectionCodes))
                {
                    var requestedSectionCodes = sectionCodes.Split(',')
                        .Select(s => s.Trim())
                        .Where(s => userSectionCodes.Contains(s))
                        .Distinct()
                        .ToList();

                    if (!requestedSectionCodes.Any())
                    {
                        return Json(new List<ChartModel>());
                    }

                    sectionCodes = string.Join(",", requestedSectionCodes);
                }

                // A null or empty sectionCodes falls back to all of the user's sections.
                var searchModel = new DashboardModelSearch
                {
                    SectionCodes = string.IsNullOrEmpty(sectionCodes) ? string.Join(",", CurrentUser.UserSections) : sectionCodes,
                    Year = pYear,
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                    EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption),

                };

                var monthlyLoansRepository = new MonthlyLoansRepository(ConnectionString, CurrentLanguage);
                var chartList = monthlyLoansRepository.GetMonthlyLoansStatistics(searchModel);
                return Json(chartList);
            }
            catch (Exception)
            {
                var result = new List<ChartModel>();
                return Json(result);
            }
        }


        [HttpPost]
        public ActionResult GetNewHiringEmployee(short pYear)
        {
            try
            {
                // This filter also carries the current country code, and the year arrives as a
                // short.
                var searchModel = new DashboardModelSearch
                {
                    SectionCodes = string.Join(",", CurrentUser.UserSections),
                    Year = pYear,
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                    EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption),
                    CountryCode = CurrentCountry
                };

                var newHiringEmployeeRepository = new NewHiringEmployeeRepository(ConnectionString, CurrentLanguage);
                var chartList = newHiringEmployeeRepository.GetNewHiringEmployees(searchModel);
                return Json(chartList);
            }
            catch (Exception)
            {
                var result = new List<EmployeeHiringResignationModel>();
                return Json(result);
            }
        }


        [HttpPost]
        public ActionResult GetEmployeeSalaryStatistics(int pYear, int pMonth)
        {
            try
            {
                // Salary statistics are filtered by both year and month, within the user's
                // sections and employees.
                var searchModel = new DashboardModelSearch
                {
                    Year = pYear,
                    Month = pMonth,

                    SectionCodes = string.Join(",", CurrentUser.UserSections),
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                    EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption),

                };

                var employeeSalaryStatisticsRepository = new EmployeeSalaryStatisticsRepository(ConnectionString, CurrentLanguage);
                var chartList = employeeSalaryStatisticsRepository.GetEmployeeSalaryStatistics(searchModel);
                return Json(chartList);
            }
            catch (Exception)
            {
                var result = new List<ChartModel>();
                return Json(result);
            }
        }


        [HttpPost]
        public ActionResult GetDepartmentPromotionStatistics(DateTime fromDate, DateTime toDate, List<string> promotionReasons)
        {
            try
            {
                var searchModel = new DashboardModelSearch
                {
                    FromDate = fromDate,
                    ToDate = toDate,

                    SectionCodes = string.Join(",", CurrentUser.UserSections),
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                    EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption),
                };

                // A null promotionReasons leaves the reason filter unset. Otherwise the reasons
                // are joined, for example "A" and "B" become "A,B".
                if (promotionReasons != null) searchModel.SrcPromotionReasons = string.Join(",", promotionReasons);


                // Promotion statistics are served by the salary statistics repository, not by a
                // separate promotion repository.
                var employeeSalaryStatisticsRepository = new EmployeeSalaryStatisticsRepository(ConnectionString, CurrentLanguage);
                var chartList = employeeSalaryStatisticsRepository.GetDepartmentPromotionStatistics(searchModel);
                return Json(chartList);
            }
            catch (Exception)
            {
                var result = new List<ChartModel>();
                return Json(result);
            }
        }
        #endregion
    }

}
