/*
 * Backs the vacation-due email screens on the same pattern as the pay-slip controller: grid reads,
 * a create or edit form, and a post that saves the record and sends emails on a background thread.
 * Only the employee-detail read and the save post give the repository real report and image paths;
 * list, form and details pass empty paths. Month names and the default closing month come from
 * NotifPaySlipRepository. The model carries a second month, ConPeriod, next to Period, and send
 * progress is kept in the application cache under VactionDue_ plus the session ID.
 */
using BLL.Base;
using BLL.Common;
using BLL.NotificationService;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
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
    public class EmailVactionDueController : BaseController
    {
        protected string ReportPath => Path.Combine(Server.MapPath("~/"), "Areas/NotificationService/Reports/");
        /// <summary>
        /// Fixed email files folder under the site root, not taken from the selected branch.
        /// </summary>
        protected string ImagePath => Path.Combine(Server.MapPath("~/"), "Images/EmailFiles/");

        #region Actions
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16032 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult EmailVactionDue_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Empty paths, since the list only reads saved records.
            var repository = new NotifVactionDueRepository(ConnectionString, CurrentLanguage, PayrollAppConnection,"","");
            return Json(repository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EmployeeEmailVactionDue_Read([DataSourceRequest] DataSourceRequest request, List<string> sectionCodes, int? notifVactionDueCode,
            List<int> emailEmployeesGroupIdz, byte? employeeType, byte? getByStatus, byte? sentStatus)
        {
            // Unlike pay slips there is no year or period guard; only selected-sections mode (2)
            // with no sections and groups mode with no groups return empty.
            if (getByStatus == 2)//SelectedSections
            {
                if (sectionCodes == null || sectionCodes.Count == 0)
                {
                    return Json(new List<NotifVactionDueDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                }
            }
            if (getByStatus == (byte)NotificationSendingType.Groups)
            {
                if (emailEmployeesGroupIdz == null || emailEmployeesGroupIdz.Count == 0)
                {
                    return Json(new List<NotifVactionDueDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                }
            }

            var repository = new NotifVactionDueRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);
            // Uses UserEmployees rather than the full option list, plus the user's own code or 0
            // when none.
            var employeeCodez = CurrentUser.UserEmployees;
            employeeCodez.Add(CurrentUser.EmployeeCode.GetValueOrDefault());
            // A missing employee type or mode reaches the repository as 0 through
            // GetValueOrDefault.
            var result = repository.GetEmployeeNotifVactionDueDetails(sectionCodes, notifVactionDueCode, emailEmployeesGroupIdz, employeeType.GetValueOrDefault(), getByStatus.GetValueOrDefault(), employeeCodez, sentStatus);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16033, 16034 })]
        public ActionResult Save(int? id)
        {
            NotifVactionDueModel model;
            var repository = new NotifVactionDueRepository(ConnectionString, CurrentLanguage, PayrollAppConnection,"","");

            if (id.HasValue)
            {
                model = repository.GetById(id.Value);

                // Comma-joined SectionCode is split into group codes in groups mode, otherwise
                // section codes, e.g. "3,7" gives ["3","7"].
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

                // A pay-slip repository with empty paths is used only for display names of both
                // stored months.
                var paySlipRep = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, "", "");
                ViewBag.PeriodStr = paySlipRep.GetEmailMonthName(model.Period);
                ViewBag.ConPeriodStr = paySlipRep.GetEmailMonthName(model.ConPeriod);
            }
            else
            {
                model = new NotifVactionDueModel();
                model.CreationDate = DateTime.Now;
                model.CreatedBy = CurrentUser.UserCode;
                model.Status = (byte)NotificationSendingType.AllSections;
                model.EmployeeType = (byte)EmployeeTypes.Evolved;
                // Both Period and ConPeriod default to the latest closed month, with its year
                // returned through the out parameter.
                byte month = new NotifPaySlipRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, "", "").GetMaxClosingMonthByConfig(out short pYear);
                model.PYear = pYear;
                model.Period = month;
                model.ConPeriod = month;
            }
            // Ajax requests get the form as a partial, others the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16034 })]
        [HttpPost]
        public ActionResult Save(NotifVactionDueModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { result = false, msg = GetModelError() });
            try
            {
                // The posted codes are joined back into SectionCode; in groups mode the group IDs
                // arrive through ListSectionCode.
                if (model.ListSectionCode != null)
                {
                    model.SectionCode = String.Join(",", model.ListSectionCode);
                }

                var repository = new NotifVactionDueRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, ReportPath, ImagePath);

                // Duplicates are rejected before anything is written.
                if (repository.CheckVactionDueDuplicate(model))
                {
                    return Json(new { result = false, msg = EmailPaySlipRes.MsgVactionDueDuplicated });
                }

                // A present code means edit; Add returns the new code, kept on the model for the
                // sending thread.
                if (model.NotifVactionDueCode.HasValue)
                {
                    repository.Edit(model);
                }
                else
                {
                    model.NotifVactionDueCode = repository.Add(model);
                }

                // Sending starts only when Add or Edit reports a positive OperationResult.
                if (repository.OperationResult > 0)
                {
                    // GroupCodes is always set; in groups mode SectionCode is cleared and each
                    // entry parsed as int, and a null list or non-numeric entry throws into the
                    // general error after the record is saved.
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

                    // "-99" marks sending pending; the thread sets "1" on success and leaves "-99"
                    // on failure.
                    string _sessionId = HttpContext.Session.SessionID;
                    HttpContext.Cache[$"VactionDue_{_sessionId}"] = "-99";

                    // Report data, log connection, branch and user are captured here so the thread
                    // body does not read them from CurrentUser later.
                    var threadModel = CommonFunctions.GetCrystalReportThreadData();
                    var logConnectionString = AppConnectionString;
                    var logBranchId = CurrentUser.SelectedBranchId;
                    var logUserCode = CurrentUser.UserCode;

                    // Background thread; the reply below is sent without waiting, so success only
                    // means sending has started.
                    var pedningThread = new Thread(new ParameterizedThreadStart((p) =>
                   {
                       try
                       {
                           repository.SendVactionDue(model, threadModel);
                           HttpContext.Cache[$"VactionDue_{_sessionId}"] = "1";
                       }
                       catch (Exception ex)
                       {
                           // Failures are only logged; the client is not told.
                           LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error Send VactionDue Thread ", logConnectionString, logBranchId, logUserCode);
                       }
                   }))
                    {
                        IsBackground = true,
                    };

                    pedningThread.Start();

                    return Json(new { result = true, msg = EmailPaySlipRes.SendVacationDueSuccess });
                }
                else
                {
                    // Returned when the save reports no affected result.
                    return Json(new { result = false, msg = ValidationMessageRes.SaveFailed });
                }
            }
            catch (Exception)
            {
                // Any exception above becomes the general error message and is not logged here.
                return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
            }
        }

        public ActionResult Details(int id)
        {
            var repository = new NotifVactionDueRepository(ConnectionString, CurrentLanguage, PayrollAppConnection, "", "");
            // Per-employee rows of one saved notification; no paths are needed to read them.
            var models = repository.GetNotifVactionDueDetails(id);
            if (Request.IsAjaxRequest())
            {
                return PartialView(models);
            }
            return View(models);
        }

        public JsonResult GetEmployeesBySection(string sectionCode, int notifVactionDueCode)
        {
            var repository = new NotifVactionDueRepository(ConnectionString, CurrentLanguage, PayrollAppConnection,"","");
            // Employees of one section for the given vacation-due notification, read through a
            // method named for pay slips.
            var result = repository.GetEmployeeNotifPaySlip(notifVactionDueCode, sectionCode);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
