/*
 * Holds the consolidated dashboard's per-branch HR controllers: employee statistics, turnover,
 * missed and expiry notifications, monthly cost and payroll charts. Unlike the API-backed screens,
 * these create repositories directly on each call, from the application and client connection
 * strings. Branch pages look up the branch by code and show its DCenterFolderName as the branch
 * name. The grid reads default the section filter to the user's sections and restrict employees to
 * the user's own. The two SendEmail actions load the employee from the branch's payroll database,
 * fill an e-mail template with the employee's details, and mail the employee only if the address
 * is valid.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.ConsolidatedDashboard;
using BLL.ConsolidatedDashboard.Payroll;
using BLL.ConsolidatedDashboard.Personnel;
using LookupRepository = BLL.ConsolidatedDashboard.Personnel.LookupRepository;
using BLL.Logging;
using BLL.Personal;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Payroll;
using Models.ConsolidatedDashboard.Personnel;
using Models.Dashboard.Personnel;
using ExpiryNotificationSearch = Models.ConsolidatedDashboard.Personnel.ExpiryNotificationSearch;
using Models.Personal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    #region Location Employee Statistics

    public class EmployeeStatisticsBranchController : BaseController
    {
        [Audit]
        public ActionResult Index(DashboardModelSearch search)
        {
            // Privilege 11013 guards this page. The branch is then loaded from search.BranchCode,
            // and its DCenterFolderName is shown as BranchName.
            if (!CheckAuthorization(11013))
                return View(UnAuthorized);
            var branch = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage).GetById(search.BranchCode);
            search.BranchName = branch.DCenterFolderName;
            // AJAX calls get only the partial view; other requests get the full page with the same
            // search model.
            if (Request.IsAjaxRequest())
                return PartialView(search);
            return View(search);
        }

        public ActionResult EmployeeStatistics_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
        {
            // An empty section filter falls back to all of the user's sections, so sections 3 and
            // 8 become "3,8"; a filter that was sent is kept as it is.
            if (string.IsNullOrEmpty(search.SectionCodes))
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);

            // Employee codes are always replaced by the user's own list, whatever the client sent.
            // The country is taken from the current session country.
            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            search.CountryCode = CurrentCountry;
            var list = new EmployeeStatisticsRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage).GetStatusEmployeesDetials(search);
            var dataSourceResult = list.ToDataSourceResult(request);
            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }
    }

    #endregion

    #region Employees TurnOver

    public class EmployeesTurnOverStaticsController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(11029))
                return View(UnAuthorized);
            // Month and Year come from the client's local time rather than the server's UTC clock,
            // so at a month boundary they follow the user's own calendar.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ViewBag.Month = clientDateTime.Month;
            ViewBag.Year = clientDateTime.Year;
            return View();
        }
    }

    #endregion

    #region Missed Notifications

    public class MissedNotificationBranchController : BaseController
    {
        [Audit]
        public ActionResult Index(ExpiryNotificationSearch model)
        {
            // Checks privilege 11016 through CommonHelper, the same privilege id the expiry
            // notification screen checks.
            if (!CommonHelper.CheckAuthorization(11016))
                return View(UnAuthorized);

            // The missed-notification categories are passed to the view through ViewBag.
            ViewBag.MissedNotificationsCategories = CommonHelper.GetMissedNotificationsCategories();

            var branch = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage).GetById(model.BranchCode);
            model.BranchName = branch.DCenterFolderName;

            // Always a partial view, unlike the expiry page, which gives non-AJAX requests a full
            // view.
            return PartialView(model);
        }

        public ActionResult MissedNotifications_Read([DataSourceRequest] DataSourceRequest request, ExpiryNotificationSearch search)
        {
            if (string.IsNullOrEmpty(search.SectionCodes))
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);

            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            // Unlike the expiry read, the country goes to the repository as a separate argument
            // instead of being set on the search.
            var list = new ExpiryNotificationsRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage).GetMissedNotifications(search, CurrentCountry);
            var dataSourceResult = list.ToDataSourceResult(request);

            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult SendEmail(ExpiryNotificationModel model)
        {
            if (!CommonHelper.CheckAuthorization(11016))
                return View(UnAuthorized);
            try
            {
                var branch = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage).GetById(model.BranchCode);
                // The employee is read from the branch's own payroll database. Its connection
                // string is built from the branch's payroll server and database names.
                var branchEmployee = new EmployeeRepository(SharedKernel.ConnectionStringData.GetConnectionString(null, branch.PayrollServerName, branch.PayrollDataBaseName), CurrentLanguage).GetEmployeeName(model.EmployeeCode);
                var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
                // Missed-document mails use template code 83 for every category; a null employee
                // level is passed as 0.
                var emailTemplate = emailTemplateRepo.GetEmailTemplate(83, branchEmployee.LevelCode ?? 0);
                // The category name is found by the notification code. If no category matches, the
                // ?. leaves it null. The same text fills both the English and the Arabic
                // document-name fields.
                var expiryNotificationName = CommonHelper.GetMissedNotificationsCategories().FirstOrDefault(p => p.LookupCode == model.ExpiryNotificationCode)?.LookupName;
                var RequiredDocumentFields = new EmployeeRequiredDocumentFields
                {
                    EmployeeCode = branchEmployee.EmployeeCode.ToString(),
                    EmployeeName = branchEmployee.English_Name,
                    EmployeeNameAr = branchEmployee.Arabic_Name,
                    DepartmentName = branchEmployee.DepartmentName,
                    DepartmentNameAr = branchEmployee.DepartmentNameAr,
                    SectionName = branchEmployee.SectionName,
                    SectionNameAr = branchEmployee.SectionNameAr,
                    DirectManagerName = branchEmployee.DirectManagerName,
                    DirectManagerNameAr = branchEmployee.DirectManagerNameAr,
                    RequiredDocumentName = expiryNotificationName,
                    RequiredDocumentNameAR = expiryNotificationName
                };

                // RazorParse fills the template body with the values of the fields object; the
                // subject is sent as stored.
                emailTemplate.Body = emailTemplate.Body.RazorParse(RequiredDocumentFields);

                var result = true;
                var resultMessage = string.Empty;
                // Only a valid address is mailed. Otherwise the reply carries result false and the
                // no-e-mail message, and nothing is sent.
                if (IsValidEmailAddress(branchEmployee.EMail))
                {
                    var toReceiver = new List<MailAddress>
                    {new MailAddress(branchEmployee.EMail, branchEmployee.Name)};
                    SendMailWithEmbeddedImagesAsync(ConnectionString, toReceiver, null, null,
                        emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "MissedRequiredDocumentNotificationBranch", model.ExpiryNotificationCode, 9, null, false, true);
                }

                else
                {
                    result = false;
                    resultMessage = ValidationMessageRes.UserDoesNotHaveEmail;
                }

                return Json(new { result, resultMessage });

            }
            catch (Exception exception)
            {
                // Any exception in the lookups, templating or sending is logged, and the general
                // error reply below is returned.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Send Email Error");
            }
            return Json(new { result = false, resultMessage = ValidationMessageRes.GeneralError });

        }
    }

    #endregion

    #region Expiry Notifications

    public class ExpiryNotificationBranchController : BaseController
    {
        [Audit]
        public ActionResult Index(ExpiryNotificationSearch model)
        {
            // Checks the same privilege 11016 as the missed-notification screen, here through the
            // controller's own CheckAuthorization.
            if (!CheckAuthorization(11016))
                return View(UnAuthorized);

            ViewBag.ExpiryNotificationsCategories = CommonHelper.GetExpiryNotificationsCategories();
            var branch = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage).GetById(model.BranchCode);
            model.BranchName = branch.DCenterFolderName;
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        public ActionResult ExpiryNotifications_Read([DataSourceRequest] DataSourceRequest request, ExpiryNotificationSearch search)
        {
            if (string.IsNullOrEmpty(search.SectionCodes))
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);

            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);

            // The search keeps whatever country it was sent with; only the section and employee
            // filters are adjusted above.
            var list = new ExpiryNotificationsRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage).GetExpiryNotifications(search);
            var dataSourceResult = list.ToDataSourceResult(request);

            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult SendEmail(ExpiryNotificationModel model)
        {
            if (!CheckAuthorization(11016))
                return View(UnAuthorized);
            try
            {
                var branch = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage).GetById(model.BranchCode);
                var branchEmployee = new EmployeeRepository(SharedKernel.ConnectionStringData.GetConnectionString(null, branch.PayrollServerName, branch.PayrollDataBaseName), CurrentLanguage).GetEmployeeName(model.EmployeeCode);
                var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
                // Here the template code is the notification code itself, so each expiry category
                // uses its own template, looked up with the employee's level or 0.
                var emailTemplate = emailTemplateRepo.GetEmailTemplate(model.ExpiryNotificationCode, branchEmployee.LevelCode ?? 0);

                var expiryNotificationFields = new ExpiryNotificationFields();
                expiryNotificationFields.EmployeeCode = branchEmployee.EmployeeCode.ToString();
                expiryNotificationFields.EmployeeName = branchEmployee.English_Name;
                expiryNotificationFields.EmployeeNameAr = branchEmployee.Arabic_Name;
                expiryNotificationFields.DepartmentName = branchEmployee.DepartmentName;
                expiryNotificationFields.DepartmentNameAr = branchEmployee.DepartmentNameAr;
                expiryNotificationFields.SectionName = branchEmployee.SectionName;
                expiryNotificationFields.SectionNameAr = branchEmployee.SectionNameAr;
                expiryNotificationFields.DirectManagerName = branchEmployee.DirectManagerName;
                expiryNotificationFields.DirectManagerNameAr = branchEmployee.DirectManagerNameAr;
                // The expiry date is written in the yyyy-MM-dd pattern, whatever language the
                // template is in.
                expiryNotificationFields.ExpireDate = model.ExpireDate.ToString("yyyy-MM-dd");

                emailTemplate.Body = emailTemplate.Body.RazorParse(expiryNotificationFields);
                var result = true;
                var resultMessage = string.Empty;
                if (IsValidEmailAddress(branchEmployee.EMail))
                {
                    var toReceiver = new List<MailAddress>
                    { new MailAddress(branchEmployee.EMail, branchEmployee.Name) };
                    // Sent as in the missed-notification mail, but tagged "ExpiryNotification"
                    // together with the notification code.
                    SendMailWithEmbeddedImagesAsync(ConnectionString, toReceiver, null, null,
                        emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "ExpiryNotification", model.ExpiryNotificationCode, 9, null, false, true);
                }
                else
                {
                    result = false;
                    resultMessage = ValidationMessageRes.UserDoesNotHaveEmail;
                }
                return Json(new { result, resultMessage });


            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Send Email Error");
            }
            return Json(new { result = false, resultMessage = ValidationMessageRes.GeneralError });
        }
    }

    #endregion

    #region Monthly Cost - Total Salaries

    public class MonthlyCostTotalSalariesController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(11027))
                return View(UnAuthorized);
            // Same defaulting as the turnover page: the client's local month and year are handed
            // to the view.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            ViewBag.Month = clientDateTime.Month;
            ViewBag.Year = clientDateTime.Year;
            return View();
        }
    }

    #endregion

    #region Payroll

    public class PayrollController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(11010))
                return View(UnAuthorized);
            return View();
        }

        [HttpPost]
        public ActionResult GetEmployeesCostDistributionBranchesStatistics(List<int> srchBranches, string divisionCode, string departmentCode, string sectionCode, string positionCode, int pYear, int? period)
        {
            // With no branches selected, the chart gets an empty list and no repository is
            // created.
            if (srchBranches == null)
                return Json(new List<ChartModel>());

            // Both connection-string arguments here are AppConnectionString, while the other
            // repositories in this file get ConnectionString as their second argument.
            var charModels = new EmployeesCostDistributionRepository(AppConnectionString, AppConnectionString, ClientCode, CurrentLanguage).GetEmployeesCostDistributionStatistics(srchBranches,
               divisionCode, departmentCode, sectionCode, positionCode, pYear, period, CurrentCountry);
            return Json(charModels);
        }

        [HttpPost]
        public ActionResult GetServiceChargeRates(List<int> branchesIdz, int pYear, int period, int type)
        {
            try
            {
                // Any exception yields an empty chart list, with no log entry, so the chart shows
                // nothing instead of an error.
                var charModels = new ServiceChargeRatesRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage).GetServiceChargeRates(branchesIdz,
                    pYear, period, type);
                return Json(charModels);
            }
            catch (Exception)
            {
                return Json(new List<ChartModel>());
            }
        }


        [HttpPost]
        public ActionResult GetEmployeeSalaryStatistics(EmployeeSalaryStatisticsSearch search)
        {
            try
            {
                var repo = new EmployeeSalaryStatisticsRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage);
                // The search's country is overwritten with the session's country before the query
                // runs.
                search.CountryCode = CurrentCountry;
                var charModels = repo.GetEmployeeSalaryStatistics(search);
                return Json(charModels);
            }
            catch (Exception)
            {
                return Json(new List<ChartModel>());
            }
        }

        /// <summary>
        /// Browsers may keep the salary-basis lookup for 60 seconds before asking again.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSalaryBasis()
        {
            var SalaryBasisz = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralSalaryBasis();
            return Json(SalaryBasisz, JsonRequestBehavior.AllowGet);
        }
    }

    #endregion

}
