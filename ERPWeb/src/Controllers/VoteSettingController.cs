/*
 * Manages vote settings through a Kendo grid and a create/edit form backed by
 * VoteSettingRepository. Index and the GET Save check privileges and prepare view data, and
 * VoteSetting_Read feeds the grid. The POST Save validates, rejects duplicates, then adds or edits
 * and maps the repository's OperationResult to a message. With data auditing on, it reads the
 * stored row before changing it, and LogDataSave re-reads it on a background thread to write an
 * insert or update audit record.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;

namespace ERPWeb.Controllers
{
    public class VoteSettingController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)CommonPrivileges.ViewVoteSetting))
            {
                return View(UnAuthorized);
            }
            ViewBag.Months = CommonHelper.GetMonths();

            return View();
        }

        /// <summary>
        /// srchCandidacySetupCode is optional, and a null value is passed straight to GetAll.
        /// </summary>
        public ActionResult VoteSetting_Read([DataSourceRequest] DataSourceRequest request, int? srchCandidacySetupCode)
        {
            var repo = new VoteSettingRepository(ConnectionString, CurrentLanguage);

            return Json(repo.GetAll(srchCandidacySetupCode).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opening the form checks SaveVoteSetting while the POST Save checks EditVoteSetting, so
        /// saving can need both privileges.
        /// </summary>
        public ActionResult Save(int? id)
        {
            var actions = CommonPrivileges.SaveVoteSetting;
            if (!CheckAuthorization((int)actions))
            {
                return View(UnAuthorized);
            }

            VoteSettingModel model;
            var repo = new VoteSettingRepository(ConnectionString, CurrentLanguage);
            if (id != null)
            {
                model = repo.GetById((int)id);
                var candidacySetupRepo = new CandidacySetupRepository(ConnectionString, CurrentLanguage);
                // A setting with no CandidacySetupCode asks for the type of code 0 through
                // GetValueOrDefault.
                model.CandidacyTypeCode = candidacySetupRepo.GetTypeForCandidacySetup(model.CandidacySetupCode.GetValueOrDefault());
                ViewBag.Year = model.Year;
            }
            else
            {
                model = new VoteSettingModel();
                model.CandidacyTypeCode = 0;
                // New settings start at the current server year and CandidacyTypeCode 0.
                ViewBag.Year = DateTime.Now.Year;

            }
            // Ajax requests get only the partial form; full requests get the whole page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        public ActionResult Save(VoteSettingModel model)
        {
            if (!CheckAuthorization((int)CommonPrivileges.EditVoteSetting))
            {
                return View(UnAuthorized);
            }
            if (!ModelState.IsValid)
            {
                return Json(new G<bool, string>(IsSucceeded: false, Msg: GetModelError()));
            }
            var li = false;
            string msg;
            var repo = new VoteSettingRepository(ConnectionString, CurrentLanguage);
            VoteSettingModel oldEntity = null;
            // The stored row must be read before Edit runs, otherwise the audit log would compare
            // the new values with themselves. It is skipped for new rows and when auditing is off.
            if (model.VoteSettingID != null && AppSettings.AuditingDataEnabled)
                oldEntity = repo.GetById((int)model.VoteSettingID);

            try
            {
                // The duplicate check runs before any write, so a duplicate request never reaches
                // Add or Edit.
                if (repo.CheckDuplicateVoteSettingRequest(model))
                {
                    msg = Models.Common.Resources.VotingCandidateRes.MsgDuplicateVoteSetting;
                    li = false;
                }
                else
                {
                    // A null VoteSettingID makes the lifted comparison false, so both null and 0
                    // go to Add. Add's return value becomes the new id used for the audit log.
                    if (model.VoteSettingID > 0)
                        repo.Edit(model); 
                    else
                    {
                        model.VoteSettingID = repo.Add(model);
                    }

                    // OperationResult above 0 means success, -1 means that month already has a
                    // vote setting, and anything else is a plain failure.
                    if (repo.OperationResult > 0)
                    {
                        li = true;
                        msg = ValidationMessageRes.SaveSuccess;
                        // Audit logging only follows a successful write.
                        if (AppSettings.AuditingDataEnabled)
                            LogDataSave(model.VoteSettingID.GetValueOrDefault(), oldEntity);

                    }
                    else if (repo.OperationResult == -1)
                    {
                        li = false;
                        msg = Models.Common.Resources.VotingCandidateRes.ThisMonthHaveVoteSetting;
                    }
                    else
                    {
                        li = false;
                        msg = ValidationMessageRes.SaveFailed;

                    }
                }

                return Json(new G<bool, string>(IsSucceeded: li, Msg: msg));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save  Vote Setting Error");
            }
            // Reached only after an exception was logged; every other path returns inside the try.
            return Json(new G<bool, string>(IsSucceeded: false, Msg: ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Request, user code, connection strings and language are copied into locals on the
        /// request thread, so the background thread uses those values instead of reading controller
        /// properties after the request.
        /// </summary>
        private void LogDataSave(int voteSettingId, VoteSettingModel oldEntity)
        {
            var request = HttpContext.Request;
            var currentUserCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var currentLanguage = CurrentLanguage;
            // The thread reloads the saved row by id and writes one log: a null oldEntity means
            // Insert, otherwise Update. The try/catch keeps an exception from escaping the thread,
            // which in .NET would end the process, and IsBackground keeps the thread from holding
            // the process open.
            var thread = new System.Threading.Thread((t) =>
            {
                try
                {
                    var repo = new VoteSettingRepository(connectionString, currentLanguage);
                    var newEntity = repo.GetById(voteSettingId);
                    var log = new LoggingModel
                    {
                        OldEntity = oldEntity,
                        NewEntity = newEntity,
                        Remarks = oldEntity == null ? "Inserting Vote Setting " : "Updating Vote Setting",
                        RemarksAr = oldEntity == null ? "إعدادات التصويت " : "تعديل إعدادات التصويت",
                        AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                    };
                    LogAsync(request, currentUserCode, SystemMenus.MenuVoteSetting, new List<LoggingModel> { log }, connectionString, loggingConnectionString);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save  Vote Setting Audit Log Error");
                }
            })
            { IsBackground = true };
            thread.Start();
        }
    }
}
