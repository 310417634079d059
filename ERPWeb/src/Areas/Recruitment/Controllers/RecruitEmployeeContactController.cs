/*
 * Serves the signed-in foreign applicant's own contact entries on the recruitment screens: the
 * list page, grid reads, add and edit forms, saves and deletes. The actions resolve the applicant
 * through CurrentRecruitEmployeeCode and compare it with the requested code or the stored
 * contact's owner, answering with the unauthorized view or a failed JSON result when they differ.
 * Every action except the grid read first requires the Recruitment module license. Save and Delete
 * call the contact service, then read its OperationResult to choose the JSON outcome. When data
 * auditing is on, they pass before and after snapshots to the logging helpers, which write the
 * audit record on a background thread.
 */
using BLL.Base;
using BLL.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{

    [MyAuthorizeForeigner]
    public class RecruitEmployeeContactController : BaseForeignerController
    {
        /// <summary>
        /// Injected services: contact storage, lookup lists, and the mapping from the foreigner
        /// user to a recruit employee that CurrentRecruitEmployeeCode relies on.
        /// </summary>
        private readonly IRecruitEmployeeContactService _service;
        private readonly IRecruitmentLookupService _lookupService;
        private readonly IRecruitEmployeeService _recruitEmployeeService;

        public RecruitEmployeeContactController(IRecruitEmployeeContactService service, IRecruitmentLookupService lookupService, IRecruitEmployeeService recruitEmployeeService)
        {
            _service = service;
            _lookupService = lookupService;
            _recruitEmployeeService = recruitEmployeeService;
        }

        // The signed-in applicant's own recruit employee code: the only one whose contacts this screen shows and changes.
        private int CurrentRecruitEmployeeCode => _recruitEmployeeService.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode)?.RecruitEmployeeCode ?? 0;
        /// <summary>
        /// Entry page for the contact list, rendered as a partial view for Ajax calls and as the
        /// full page otherwise.
        /// </summary>
        [ForeignerAudit] 

        public ActionResult Index(int employeeCode)
        {

            // CurrentRecruitEmployeeCode is 0 when no recruit employee matches the user, so the
            // zero check also turns away a user without one, even if 0 is posted.
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment] || employeeCode == 0 || employeeCode != CurrentRecruitEmployeeCode)
                return View("Security/UnAuthorizedForeigner");

            List<Models.Recruitment.RecruitEmployeeContactModel> entityCertificates = new List<Models.Recruitment.RecruitEmployeeContactModel>();

            // Each contact becomes a dictionary keyed by localized column labels, plus a fixed
            // "Code" key carrying the contact code, and the list goes to the view through
            // ViewBag.modelRecruitEmployee.
            entityCertificates = _service.GetAll(CurrentLanguage, employeeCode).Cast<Models.Recruitment.RecruitEmployeeContactModel>().ToList();
            List<Dictionary<string, string>> dicList = new List<Dictionary<string, string>>();
            entityCertificates.ToList().ForEach(p =>
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("Code", p.RecruitEmployeeContactCode.ToString());
                dic.Add(RecruitEmployeeRes.ContactTypeLabel, p.ContactTypeName);
                dic.Add(RecruitEmployeeRes.ContactValueLabel, p.ContactValue);
                // A default contact shows CommonRes.Yes in this column, and any other contact
                // shows CommonRes.No.
                dic.Add(RecruitEmployeeRes.TillNowLabel, p.IsDefault ? CommonRes.Yes : CommonRes.No);
                dicList.Add(dic);

            });
            ViewBag.modelRecruitEmployee = dicList;
            ViewBag.EmployeeCode = employeeCode;
            ViewBag.ContactTypes = _lookupService.GetContactTypes();

            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }

        /// <summary>
        /// Kendo grid data source. Rows always come from the signed-in applicant's code rather than
        /// the employeeCode argument, and ToDataSourceResult applies the grid's paging, sorting and
        /// filtering to that list.
        /// </summary>
        public ActionResult RecruitEmployeeContact_Read([DataSourceRequest]DataSourceRequest request, int employeeCode)
        {
            IEnumerable<Models.Recruitment.RecruitEmployeeContactModel> entityCertificates = _service.GetAll(CurrentLanguage, CurrentRecruitEmployeeCode);

            DataSourceResult result = entityCertificates.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int employeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");

            Models.Recruitment.RecruitEmployeeContactModel model;
            // Editing loads the stored contact and refuses it unless it belongs to the applicant.
            // An unknown id gives null, whose owner never equals the int code, so it is refused
            // too.
            if (id != null)
            {
                model = _service.GetById(id.Value, CurrentLanguage);
                if (model?.RecruitEmployeeCode != CurrentRecruitEmployeeCode) return View("Security/UnAuthorizedForeigner");
            }
            else
            {
                // A new contact is bound to the applicant's own code from the start.
                model = new Models.Recruitment.RecruitEmployeeContactModel();
                model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            }
            ViewBag.ContactTypes = _lookupService.GetContactTypes();

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        public ActionResult Save(Models.Recruitment.RecruitEmployeeContactModel model)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");

            if (!ModelState.IsValid)
            {
                // Validation failures report their text under msg, while the save outcomes below
                // use Message.
                return Json(new { Result = false, msg = GetModelError() });
            }
            // Contact type code 4 is checked against the email pattern, and every other type code
            // must match the phone number pattern.
            if (model.ContactTypeCode != 4)
                if (!Regex.IsMatch(model.ContactValue, CommonPatternRes.AllPhoneNumber))
                    return Json(new { Result = false, msg = ValidationMessageRes.NumberInvalid });
            if (model.ContactTypeCode == 4)
                if (!Regex.IsMatch(model.ContactValue, CommonPatternRes.Email))
                    return Json(new { Result = false, msg = ValidationMessageRes.EmailInvalid });

            // A non-null contact code means an update, and the stored row must belong to the
            // applicant before anything is written.
            bool modelIsUpdated = model.RecruitEmployeeContactCode != null;
            if (modelIsUpdated && _service.GetById(model.RecruitEmployeeContactCode.Value, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { Result = false, Message = ValidationMessageRes.SaveFailed });
            // The owner is taken from the session whatever was posted, so a save can only attach
            // the contact to the signed-in applicant.
            model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            //Log data before update
            Models.Recruitment.RecruitEmployeeContactModel oldEntity = null;
            // The pre-save snapshot is read only for updates and only when auditing is on. A null
            // oldEntity later marks the audit entry as an insert.
            if (modelIsUpdated && AppSettings.AuditingDataEnabled)
                oldEntity = _service.GetById(model.RecruitEmployeeContactCode.Value, CurrentLanguage);
            try
            {
                _service.Save(model);

                bool result;
                string message;

                // A result above zero is a plain success, and -1 is also a success reported with
                // the default-change message. For example, 1 gives SaveSuccess and -1 gives
                // SaveSuccessWithIsDefaultChange.
                if (_service.OperationResult > 0 || _service.OperationResult == -1)
                {
                    result = true;
                    message = (_service.OperationResult == -1 ? RecruitEmployeeRes.SaveSuccessWithIsDefaultChange : ValidationMessageRes.SaveSuccess);

                    // After a successful save, the row is read back by its contact code, so the
                    // audit records stored values rather than the posted model.
                    if (AppSettings.AuditingDataEnabled)
                    {
                        //Log new data
                        Models.Recruitment.RecruitEmployeeContactModel newEntity = _service.GetById(model.RecruitEmployeeContactCode.GetValueOrDefault(), CurrentLanguage);
                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    result = false;
                    message = _service.OperationResult == -1 ? RecruitEmployeeRes.MsgIsDefaultDuplicated : ValidationMessageRes.SaveFailed;
                }
                return Json(new { Result = result, Message = message });
            }
            catch (Exception e)
            {
                // The exception is logged, and control falls through to the GeneralError response
                // after the catch.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Employee Contact Error");
            }
            return Json(new { Result = false, msg = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Builds one audit entry, Insert when oldEntity is null and Update otherwise, with paired
        /// remarks in two languages.
        /// </summary>
        private void LogDataSave(Models.Recruitment.RecruitEmployeeContactModel newEntity, Models.Recruitment.RecruitEmployeeContactModel oldEntity)
        {
            // The request, user code and branch connection strings are read here on the request
            // thread and passed into the thread's closure, so the background work receives them as
            // arguments instead of reading the controller's context.
            var request = this.HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;
            string remarks = "";
            string remarksAr = "";
            if (oldEntity == null)
            {
                remarks = "Inserting Recruit Employee Contact";
                remarksAr = "إضافة  بيانات التواصل للمتقدم الى الوظيفة ";

            }
            else
            {
                remarks = "Updating Recruit Employee Contact";

                remarksAr = "تعديل بيانات التواصل  للمتقدم الى الوظيفة ";
            }

            var auditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;
            List<LoggingModel> loggingModels = new List<LoggingModel>();
            loggingModels.Add(new LoggingModel()
            {
                OldEntity = oldEntity,
                NewEntity = newEntity,
                Remarks = remarks,
                RemarksAr = remarksAr,
                AuditType = auditType
            });

            // The separate thread lets the response return without waiting for the audit write.
            // IsBackground keeps the thread from holding the process open at shutdown.
            var t = new Thread(new ThreadStart(()
            => LogAsync(request, userCode, loggingModels,
            connectionString, loggingConnectionString)))
            {
                IsBackground = true
            };
            t.Start();
        }
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");
            // Deleting requires the stored contact to belong to the applicant. An unknown id gives
            // null, which never equals the code, so it returns DeleteFailed.
            if (_service.GetById(id, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { Result = false, Message = ValidationMessageRes.DeleteFailed });
            //Log old data before delete
            Models.Recruitment.RecruitEmployeeContactModel oldEntity = null;

            // The snapshot is taken before removal, since the row is read through the same service
            // that deletes it.
            if (AppSettings.AuditingDataEnabled)
                oldEntity = _service.GetById(id, CurrentLanguage);

            try
            {
                _service.Remove(id);
                bool result;
                string message;

                // Only a positive OperationResult counts as deleted, and an audit entry is written
                // only for a successful delete.
                if (_service.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (result && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);

                return Json(new { Result = result, Message = message });
            }
            catch (Exception e)
            {
                // The exception is logged, and the GeneralError response after the catch is
                // returned under msg.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Employee Contact Error");
            }
            return Json(new { Result = false, msg = ValidationMessageRes.GeneralError });

        }
        /// <summary>
        /// Logs a Removing entry that carries only the old snapshot and no new entity, on a
        /// background thread in the same way as LogDataSave.
        /// </summary>
        private void LogDataDelete(Models.Recruitment.RecruitEmployeeContactModel oldEntity)
        {
            var request = this.HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            var remarks = "Removing Recruit Employee Contact";
            var remarksAr = "حذف بيانات تواصل المتقدم الى الوظيفة ";
            List<LoggingModel> loggingModels = new List<LoggingModel>();
            loggingModels.Add(new LoggingModel()
            {
                OldEntity = oldEntity,
                Remarks = remarks,
                RemarksAr = remarksAr,
                AuditType = AuditTypes.Removing
            });

            var t = new Thread(new ThreadStart(()
            => LogAsync(request, userCode, loggingModels,
            connectionString, loggingConnectionString)))
            {
                IsBackground = true
            };
            t.Start();
        }


    }
}
