/*
 * Backs the pay-slip email screens: grid reads of saved pay-slip notifications and of their
 * per-employee rows, a form to create or edit one, and a post that stores it and then sends the
 * slips. Each action builds its own NotifPaySlipRepository from the current connections, language
 * and the two folder paths below, so no repository is shared between requests. The save post
 * writes the record first and starts sending only when the repository reports a positive
 * OperationResult. Sending runs on a background thread whose progress is kept in the application
 * cache under a key built from the session ID. Chosen sections or groups are stored in SectionCode
 * as one comma-joined string.
 */
using BLL.Base;
using BLL.Common;
using BLL.NotificationService;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.AdminComm;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.NotificationService;
using Models.NotificationService.Resources;
using Models.DALTATOWebClients;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.NotificationService.Controllers
{
    public class EmailPaySlipController : BaseController
    {
        /// <summary>
        /// Reports folder of this area under the site root, handed to every repository that renders
        /// slips.
        /// </summary>
        protected string ReportPath => Path.Combine(Server.MapPath("~/"), "Areas/NotificationService/Reports/");
        /// <summary>
        /// Maps the selected branch's email files folder, falling back to an empty path when the
        /// branch has none set.
        /// </summary>
        protected string ImagePath => Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? "");

        #region Actions
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16027 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult EmailPaySlip_Read([DataSourceRequest] DataSourceRequest request)
        {
            var repository = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);
            // Kendo's ToDataSourceResult applies the grid's paging, sorting and filtering to what
            // GetAll returns.
            return Json(repository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EmployeeEmailPaySlip_Read([DataSourceRequest] DataSourceRequest request, List<string> sectionCodes, int? pYear, int? period,
            int? notifPaySlipCode, List<int> emailEmployeesGroupIdz, byte? employeeType, byte? sentStatus, byte? getByStatus)
        {
            // A grid request without year, period or selection mode gets an empty result instead
            // of a query.
            if (pYear == null || period == null || getByStatus == null)
            {
                return Json(new List<NotifPaySlipDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // Selected-sections mode (2) with no sections, and groups mode with no groups, also
            // return empty, so an unfinished filter never reaches the repository.
            if (getByStatus == 2)//SelectedSections
            {
                if (sectionCodes == null || sectionCodes.Count == 0)
                {
                    return Json(new List<NotifPaySlipDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                }
            }

            if (getByStatus == (byte)NotificationSendingType.Groups)
            {
                if (emailEmployeesGroupIdz == null || emailEmployeesGroupIdz.Count == 0)
                {
                    return Json(new List<NotifPaySlipDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                }
            }

            // Employees the user may see plus the user's own code; a user with no employee code
            // adds 0.
            var employeeCodez = CurrentUser.UserEmployeesFullOption;
            employeeCodez.Add(CurrentUser.EmployeeCode.GetValueOrDefault());
            var repository = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);
            var result = repository.GetEmployeeNotifPaySlipDetails(sectionCodes, notifPaySlipCode, pYear.Value, period, emailEmployeesGroupIdz, employeeType, employeeCodez, sentStatus);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16028, 16029 })]
        public ActionResult Save(int? id)
        {
            NotifPaySlipModel model;
            var repository = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);

            // With an id the stored record is loaded for editing; without one a new model gets
            // defaults.
            if (id.HasValue)
            {
                model = repository.GetById(id.Value);

                // SectionCode holds comma-joined codes; in groups mode they fill ListGroupCode,
                // otherwise ListSectionCode, e.g. "3,7" gives ["3","7"].
                if (!string.IsNullOrEmpty(model.SectionCode))
                {
                    if (model.Status == (byte)NotificationSendingType.Groups)
                    {
                        var groupCodes = model.SectionCode.Split(new char[] { ',' });
                        model.ListGroupCode = new List<string>();
                        for (int i = 0; i < groupCodes.Length; i++)
                        {
                            model.ListGroupCode.Add(groupCodes[i].ToString());
                        }
                    }
                    else
                    {
                        var sectionCodez = model.SectionCode.Split(new char[] { ',' });
                        model.ListSectionCode = new List<string>();
                        for (int i = 0; i < sectionCodez.Length; i++)
                        {
                            model.ListSectionCode.Add(sectionCodez[i].ToString());
                        }
                    }
                }

                model.ModificationDate = DateTime.Now;
                model.ModifiedBy = CurrentUser.UserCode;

                // Display name of the stored period month for the form.
                ViewBag.PeriodStr = repository.GetEmailMonthName(model.Period);
            }
            else
            {
                model = new NotifPaySlipModel();
                model.CreationDate = DateTime.Now;
                model.CreatedBy = CurrentUser.UserCode;
                model.Status = (byte)NotificationSendingType.AllSections;
                model.EmployeeType = (byte)EmployeeTypes.Evolved;
                // GetMaxClosingMonthByConfig returns the latest closed month and sets the matching
                // year through the out parameter; both become the default period.
                short pYear;
                model.Period = repository.GetMaxClosingMonthByConfig(out pYear);
                model.PYear = pYear;
                model.CalculateNumber = (byte)CalculateNumberEnum.Final;
            }
            // Ajax requests get the form as a partial for a popup, others the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16030 })]
        public ActionResult Save(NotifPaySlipModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { result = false, msg = GetModelError() });
            try
            {
                // The posted list is joined back into SectionCode, e.g. ["3","7"] becomes "3,7";
                // in groups mode the group IDs also arrive through ListSectionCode.
                if (model.ListSectionCode != null)
                {
                    model.SectionCode = String.Join(",", model.ListSectionCode);
                }

                var repository = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);
                // Duplicates are rejected before anything is written.
                if (repository.CheckPaySlipDuplicate(model))
                {
                    return Json(new { result = false, msg = EmailPaySlipRes.MsgPaySlipDuplicated });
                }

                // A present NotifPaySlipCode means edit; Add returns the new code, stored on the
                // model so the sending thread can use it.
                if (model.NotifPaySlipCode.HasValue)
                {
                    repository.Edit(model);
                }
                else
                {
                    model.NotifPaySlipCode = repository.Add(model);
                }

                // OperationResult is set by Edit or Add; sending starts only when it is positive.
                if (repository.OperationResult > 0)
                {
                    // GroupCodes is always set, empty outside groups mode; in groups mode
                    // SectionCode is cleared and each entry parsed as int. A null list or
                    // non-numeric entry throws, reaching the general error below after the record
                    // is already saved.
                    model.GroupCodes = new List<int>();
                    if (model.Status == (byte)NotificationSendingType.Groups)
                    {
                        model.SectionCode = string.Empty;
                        foreach (var groupCode in model.ListSectionCode)
                        {
                            var grCode = Convert.ToInt32(groupCode);
                            model.GroupCodes.Add(grCode);
                        }
                    }

                    // The key is set to "-99" before the thread starts to mark sending pending;
                    // the thread sets "1" on success and leaves "-99" on failure.
                    string _sessionId = HttpContext.Session.SessionID;
                    HttpContext.Cache[$"PaySlip_{_sessionId}"] = "-99";

                    // Report data, log connection, branch and user are read into locals on the
                    // request thread so the thread body does not read them from CurrentUser later.
                    var threadModel = CommonFunctions.GetCrystalReportThreadData();
                    var logConnectionString = AppConnectionString;
                    var logBranchId = CurrentUser.SelectedBranchId;
                    var logUserCode = CurrentUser.UserCode;

                    // Background thread, so it does not keep the process alive; the response below
                    // returns without waiting, and SendSuccess only means sending has started.
                    var pedningThread = new Thread(new ParameterizedThreadStart((p) =>
                    {
                        try
                        {
                            repository.SendPaySlip(model, threadModel);
                            HttpContext.Cache[$"PaySlip_{_sessionId}"] = "1";
                        }
                        catch (Exception ex)
                        {
                            // Errors are logged with the captured values; the client has already
                            // received its reply and is not told.
                            LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error Send PaySlip Thread ", logConnectionString, logBranchId, logUserCode);
                        }
                    }))
                    {
                        IsBackground = true,
                    };

                    pedningThread.Start();

                    return Json(new { result = true, msg = EmailPaySlipRes.SendSuccess });

                }
                else
                {
                    // Returned when Add or Edit reports no affected result.
                    return Json(new { result = false, msg = ValidationMessageRes.SaveFailed });
                }
            }
            catch (Exception)
            {
                // Any exception in the steps above becomes the general error message; it is not
                // logged here.
                return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
            }
        }

        public ActionResult Details(int id)
        {
            var repository = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);
            // Loads the per-employee rows of one saved notification.
            var models = repository.GetNotifPaySlipDetails(id);
            if (Request.IsAjaxRequest())
            {
                return PartialView(models);
            }
            return View(models);
        }

        /// <summary>
        /// Client-side cache for 60 seconds, so a newly closed month can take up to a minute to
        /// appear in the browser.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmailMonths()
        {
            var repository = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);
            var result = repository.GetEmailMonthsWithMaxClosing();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSections()
        {
            var result = new CommonRepository(ConnectionString, CurrentLanguage, PayrollAppConnection).GetSections();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeesBySection(string sectionCode, int notifPaySlipCode)
        {
            var repository = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);
            // Employees of one section for the given notification.
            var result = repository.GetEmployeeNotifPaySlip(notifPaySlipCode, sectionCode);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmployeeSentStatus()
        {
            var result = new CommonRepository(ConnectionString, CurrentLanguage, PayrollAppConnection).GetEmployeeSentStatus();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
