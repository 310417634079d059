/*
 * Serves the workflow request-type screens: listing, adding, editing and deleting request types,
 * bulk-editing their settings, setting up notification emails per type, several JSON lookups, and
 * sending a test email. Each action builds its own RequestTypeRepository from ConnectionString and
 * CurrentLanguage, calls it, and for writes reads the repository's OperationResult afterwards to
 * choose the Success flag and message in the JSON reply. When AppSettings.AuditingDataEnabled is
 * on, the write actions load the old record before writing. After a successful write they call a
 * private Log method, which starts a background thread that re-reads the stored record and passes
 * old and new values to LogAsync. Exceptions in the write actions are logged through LogInterface
 * and answered with the GeneralError message.
 */
using BLL.Base;
using BLL.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.WorkFlow;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using ERPWeb.Helper;
using System.Threading;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RequestTypeController : BaseController
    {
        #region Request Types
        [Audit]
        public ActionResult Index()
        {
            // Without the view privilege the action returns the UnAuthorized view instead of the
            // grid page.
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewRequestTypes))
                return View(UnAuthorized);
            // The view reads this from ViewBag to offer the display-user-name choices.
            var DisplayUsersNamesTypes = CommonHelper.GetDisplayUserNameType();
            ViewBag.DisplayUsersNamesTypes = DisplayUsersNamesTypes;

            return View();
        }



        /// <summary>
        /// No privilege check here; the grid filters by an optional type id and the IsUsed flag,
        /// then Kendo's ToDataSourceResult applies the grid's paging, sorting and filtering to that
        /// list.
        /// </summary>
        public ActionResult RequestType_Read([DataSourceRequest] DataSourceRequest request, int? SchRequestTypeId, bool SchIsUsed)
        {
            RequestTypeRepository requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage);

            var dataResult = requestType.GetAllWithDisplayName(SchRequestTypeId, SchIsUsed).ToDataSourceResult(request);

            return Json(dataResult, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // A present id means an existing type is being opened, so the edit privilege is
            // checked; without an id the add privilege is checked.
            WorkFlowPrivileges privilege = id != null ? WorkFlowPrivileges.EditRequestTypes : WorkFlowPrivileges.AddRequestTypes;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            RequestTypeModel requestType;
            RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);

            if (id != null)
            {
                // The groups are loaded along with the type so the form can show its sub-contract
                // groups.
                requestType = requestTypeRepository.GetByIdWithGroups((int)id);
                // Any DisplayUserName above zero sets FromUsers; zero or a negative value sets
                // FromEmployees. For example, a stored value of 2 sets FromUsers and 0 sets
                // FromEmployees.
                if (requestType.DisplayUserName > 0)
                    requestType.FromUsers = true;
                else
                    requestType.FromEmployees = true;
            }
            else
            {
                requestType = new RequestTypeModel(); ;
                // A new type starts editable, so its names can be entered on the form.
                requestType.IsEditable = true;
            }

            // Ajax callers get only the partial form, for a popup, while a normal navigation gets
            // the full page.
            if (Request.IsAjaxRequest())
                return PartialView(requestType);

            return View(requestType);
        }
        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this post, so name fields
        /// containing markup-like text are accepted.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Save(RequestTypeModel requestType)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveRequestTypes)) return View(UnAuthorized);

            // Validation errors are returned as JSON with Success false, and nothing is written.
            if (!ModelState.IsValid)
                return Json(new { Success = false, Msg = GetModelError() });

            try
            {
                RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);

                //For Logging
                RequestTypeModel oldEntity = null;
                // The old record is read only when editing with auditing on. A null oldEntity
                // later tells LogDataSave that this was an insert.
                if (requestType.RequestTypeId != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = requestTypeRepository.GetById((int)requestType.RequestTypeId);
                }

                if (requestType.RequestTypeId != null)
                {
                    // Posted values are copied onto the stored record rather than saving the
                    // posted model, so any field not copied below keeps its stored value.
                    RequestTypeModel ExisRequestType = requestTypeRepository.GetByIdWithGroups((int)requestType.RequestTypeId);
                    //In cae of RequestType for employee the Name will be fixed and set by requestDate
                    if (ExisRequestType.IsEditable)
                    {
                        // The Arabic and English names change only when the stored type is
                        // editable. For a non-editable type the posted names are ignored.
                        ExisRequestType.RequestTypeName = requestType.RequestTypeName;
                        ExisRequestType.RequestTypeNameEn = requestType.RequestTypeNameEn;
                    }
                    ExisRequestType.IsUsed = requestType.IsUsed;
                    ExisRequestType.CanDelegation = requestType.CanDelegation;
                    ExisRequestType.DisplayUserName = requestType.DisplayUserName;
                    ExisRequestType.WorkedByDefaultContract = requestType.WorkedByDefaultContract;
                    ExisRequestType.WorkedByAssignmentContract = requestType.WorkedByAssignmentContract;
                    // The posted group list replaces the stored one as a whole, and EditWithGroups
                    // saves the type together with those groups.
                    ExisRequestType.WF_RequestTypeSubContractGroups = requestType.WF_RequestTypeSubContractGroups;
                    ExisRequestType.IsMobile = requestType.IsMobile;
                    requestTypeRepository.EditWithGroups(ExisRequestType);
                }
                else
                {
                    // Add returns the new id, which is kept on the model so the audit step can
                    // re-read the inserted row.
                    requestType.RequestTypeId = requestTypeRepository.Add(requestType);
                }

                bool IsSuccess;
                string errorMsg;
                // Save counts any OperationResult of zero or more as success, while Delete and
                // SaveRequestsSettings need a value above zero.
                if (requestTypeRepository.OperationResult >= 0)
                {
                    IsSuccess = true;
                    errorMsg = Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    IsSuccess = false;
                    errorMsg = Resources.ValidationMessageRes.SaveFailed;
                }

                if (IsSuccess && AppSettings.AuditingDataEnabled)
                {
                    // RequestTypeId is set by both branches above, so the cast has a value to log.
                    LogDataSave((int)requestType.RequestTypeId, oldEntity);
                }

                return Json(new { Success = IsSuccess, Msg = errorMsg });
            }
            catch (Exception e)
            {
                // After logging, control falls through to the GeneralError reply below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationCustomLog, "Save Request Type Error");
            }
            return Json(new { Success = false, Msg = Resources.ValidationMessageRes.GeneralError });
        }


        private void LogDataSave(int requestTypeCode, RequestTypeModel oldEntity)
        {
            // The request, user code and connection strings are copied into locals here on the
            // request thread, so the lambda works with values taken while the request is live.
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            // The audit runs on its own thread, so the JSON reply does not wait for the extra read
            // and the log write.
            Thread LogDataThread = new Thread(new ParameterizedThreadStart((t) =>
          {
              // The record is re-read after the save so the log holds what was actually stored,
              // not what was posted.
              var requestType = new RequestTypeRepository(connectionString, CurrentLanguage).GetById(requestTypeCode);

              var logObj = new LoggingModel();
              logObj.NewEntity = requestType;
              logObj.OldEntity = oldEntity;
              // A null oldEntity marks an insert and selects the inserting remarks and audit type;
              // otherwise the entry is an update.
              logObj.Remarks = oldEntity == null ? "Inserting new Request Type" : "Updating Request Type";
              logObj.RemarksAr = oldEntity == null ? "إضافة نوع طلب جديد" : "تعديل نوع الطلب";
              logObj.AuditType = oldEntity == null ? AuditTypes.Inserting : AuditTypes.Updating;

              LogAsync(request, userCode, SystemMenus.Settings_RequestTemplate, new List<LoggingModel>() { logObj }, connectionString, loggingConnectionString);
          }));
            // As a background thread it does not keep the process alive if the application shuts
            // down before logging finishes.
            LogDataThread.IsBackground = true;
            LogDataThread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.DeleteRequestTypes))
                return View(UnAuthorized);

            try
            {
                RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                RequestTypeModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The record is read before deleting, because afterwards only this snapshot
                    // remains for the audit entry.
                    oldEntity = requestTypeRepository.GetById(id);
                }

                requestTypeRepository.Delete(id);
                bool IsSuccess;
                string errorMsg;
                // Only a positive result counts as deleted. A value of -2 or -1 selects a message
                // saying the type is still linked to tracks (the employee track for -2), and 0 or
                // any other value selects the generic DeleteFailed text.
                if (requestTypeRepository.OperationResult > 0)
                {
                    IsSuccess = true;
                    errorMsg = Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    IsSuccess = false;
                    if (requestTypeRepository.OperationResult == -2)
                        errorMsg = global::Models.WorkFlow.Resources.RequestTypeRes.MsgRequestTypeRelatedToEmpTrack;
                    else if (requestTypeRepository.OperationResult == -1)
                        errorMsg = global::Models.WorkFlow.Resources.RequestTypeRes.MsgRequestTypeRelatedToTrack;
                    else
                        errorMsg = Resources.ValidationMessageRes.DeleteFailed;
                }
                if (IsSuccess && AppSettings.AuditingDataEnabled)
                {
                    // Only the old entity is logged for a delete, since no new state exists.
                    LogDataDelete(oldEntity);
                }
                return Json(new { Success = IsSuccess, Msg = errorMsg });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationCustomLog, "Delete Request Type Error");
            }
            return Json(new { Success = false, Msg = Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Unlike LogDataSave, this does not read the database, because the row is already gone.
        /// </summary>
        private void LogDataDelete(RequestTypeModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            Thread LogDataThread = new Thread(new ParameterizedThreadStart((t) =>
            {
                var logObj = new LoggingModel();
                logObj.OldEntity = oldEntity;
                logObj.Remarks = "Removing Request Type";
                logObj.RemarksAr = "حذف نوع الطلب";
                logObj.AuditType = AuditTypes.Deleting;
                LogAsync(request, userCode, SystemMenus.Settings_RequestTemplate, new List<LoggingModel>() { logObj }, connectionString, loggingConnectionString);
            }));
            LogDataThread.IsBackground = true;
            LogDataThread.Start();
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a change to active types can take
        /// up to a minute to appear on the client.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetRequestTypes()
        {
            List<RequestTypeModel> requestTypes = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetAllActiveTypes();
            return Json(requestTypes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Gets the request types that have an employee or not
        /// </summary>
        public JsonResult GetRequestTypesWithoutAcademic(bool requestHaveEmployee)
        {
            var repository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            // Both lists are loaded in full, and the filtering below happens in memory.
            var requestTypesNotHaveEmployee = repository.RequestTypesNotHaveEmployee();
            var lstRequestTypes = repository.GetRequestTypesNotAcademic();

            // Example: if the no-employee ids are {3, 5} and the non-academic types are 1, 3 and
            // 4, true returns types 1 and 4, and false returns type 3.
            if (requestHaveEmployee)
                lstRequestTypes = lstRequestTypes.Where(x => !requestTypesNotHaveEmployee.Contains((int)x.RequestTypeId)).ToList();
            else
                lstRequestTypes = lstRequestTypes.Where(x => requestTypesNotHaveEmployee.Contains((int)x.RequestTypeId)).ToList();
            return Json(lstRequestTypes, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRequestTypesAcademic()
        {
            // Only active types whose CategoryCode is 2 are returned. The query is run when Json
            // serializes it.
            var lstRequestTypes = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetAllActiveTypes().Where(x => x.CategoryCode == 2);
            return Json(lstRequestTypes, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region RequestsSettings

        public ActionResult RequestsSettings()
        {
            // The grid page itself is gated by the view privilege; its data action below has no
            // check.
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewRequestsSettings))
                return View(UnAuthorized);
            return View();
        }

        public ActionResult RequestsSettings_Read([DataSourceRequest] DataSourceRequest request)
        {
            RequestTypeRepository requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage);

            // GetAllRequests feeds the bulk-settings grid, and Kendo applies the grid's paging and
            // sorting on top.
            var dataResult = requestType.GetAllRequests().ToDataSourceResult(request);

            return Json(dataResult, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The JsonFilter attribute is set up to supply requestsSettings as a List of
        /// RequestTypeModel taken from the request.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "requestsSettings", JsonDataType = typeof(List<RequestTypeModel>))]
        public ActionResult SaveRequestsSettings(List<RequestTypeModel> requestsSettings)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.EditRequestsSettings))
                return View(UnAuthorized);
            try
            {
                RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);

                //For Logging
                List<RequestTypeModel> oldEntities = null;
                // The id list exists even with auditing off; it then stays empty and is only read
                // by the audit step.
                List<int?> lstRequestIdz = new List<int?>();
                if (AppSettings.AuditingDataEnabled)
                {
                    // The ids are collected before the save so the same set can be re-read after
                    // it and matched against these old rows.
                    lstRequestIdz.AddRange(requestsSettings.Select(p => p.RequestTypeId));
                    oldEntities = requestTypeRepository.GetAllByIdz(lstRequestIdz);
                }

                // All posted rows are saved in one repository call, and one OperationResult
                // decides the reply for the whole batch.
                requestTypeRepository.SaveRequestsSettings(requestsSettings);
                bool IsSuccess;
                string errorMsg;
                if (requestTypeRepository.OperationResult > 0)
                {
                    IsSuccess = true;
                    errorMsg = Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    IsSuccess = false;
                    errorMsg = Resources.ValidationMessageRes.SaveFailed;
                }
                if (IsSuccess && AppSettings.AuditingDataEnabled)
                {
                    LogDataSaveRequestsSettings(lstRequestIdz, oldEntities);
                }

                return Json(new { Success = IsSuccess, Msg = errorMsg });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationCustomLog, "Save Requests Settings Error");
            }
            return Json(new { Success = false, Msg = Resources.ValidationMessageRes.GeneralError });
        }

        private void LogDataSaveRequestsSettings(List<int?> lstRequestIdz, List<RequestTypeModel> oldEntities)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            Thread LogDataThread = new Thread(new ParameterizedThreadStart((t) =>
            {
                // The fresh rows for the same ids become the new side of each audit entry.
                var newEntities = new RequestTypeRepository(connectionString, CurrentLanguage).GetAllByIdz(lstRequestIdz);

                var logObjs = new List<LoggingModel>();
                foreach (var newEntity in newEntities)
                {
                    // Single pairs each re-read row with its old row by RequestTypeId, so exactly
                    // one old row must exist per id, or the thread throws.
                    logObjs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntities.Single(p => p.RequestTypeId == newEntity.RequestTypeId),
                        Remarks = "Updating Requests Types Settings",
                        RemarksAr = "تعديل اعدادات أنواع الطلبات",
                        AuditType = AuditTypes.Updating
                    });
                }

                // All rows of the batch are sent to LogAsync as one list of entries.
                LogAsync(request, userCode, SystemMenus.Settings_RequestTemplate, logObjs, connectionString, loggingConnectionString);
            }));
            LogDataThread.IsBackground = true;
            LogDataThread.Start();
        }

        #endregion
        #region SetupRequestsjobs


        public ActionResult SendNotificationEmailSetup(int requestTypeId)
        {
            var privilege = WorkFlowPrivileges.ViewSetupNotificationEmail;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            // An existing setup is loaded; otherwise an empty model is used. Either way the type
            // id is set afterwards, so the form always posts back with it.
            SendEmailSetupModel sendEmailSetupModel = requestTypeRepository.HaveNotificationEmailSetup(requestTypeId) ? requestTypeRepository.GetSendNotificationEmailSetup(requestTypeId) : new SendEmailSetupModel();
            sendEmailSetupModel.RequestTypeId = requestTypeId;

            // SendEmailSetupCode is set only for a loaded setup, so the comma lists are split only
            // then.
            if (sendEmailSetupModel.SendEmailSetupCode != null)
            {
                // Each comma list is turned into a list of ints for the form, for example "2,4,8"
                // becomes 2, 4, 8. int.Parse throws on any empty or non-numeric part such as the
                // middle of "2,,4".
                if (!string.IsNullOrEmpty(sendEmailSetupModel.FLevelHoursRepeatReminder))
                    sendEmailSetupModel.HoursRepeat = sendEmailSetupModel.FLevelHoursRepeatReminder.Split(',').Select(int.Parse).ToList();
                if (!string.IsNullOrEmpty(sendEmailSetupModel.FLevelBcc))
                    sendEmailSetupModel.FLevelBccs = sendEmailSetupModel.FLevelBcc.Split(',').Select(int.Parse).ToList();
                if (!string.IsNullOrEmpty(sendEmailSetupModel.FLevelCC))
                    sendEmailSetupModel.FLevelCCs = sendEmailSetupModel.FLevelCC.Split(',').Select(int.Parse).ToList();

                if (!string.IsNullOrEmpty(sendEmailSetupModel.UpLevelBcc))
                    sendEmailSetupModel.UpLevelBccs = sendEmailSetupModel.UpLevelBcc.Split(',').Select(int.Parse).ToList();
                if (!string.IsNullOrEmpty(sendEmailSetupModel.UpLevelCC))
                    sendEmailSetupModel.UpLevelCCs = sendEmailSetupModel.UpLevelCC.Split(',').Select(int.Parse).ToList();
            }

            if (Request.IsAjaxRequest())
                return PartialView(sendEmailSetupModel);

            return View(sendEmailSetupModel);

        }

        [HttpPost]
        public ActionResult SendNotificationEmailSetup(SendEmailSetupModel sendEmailSetupModel)
        {
            var privilege = WorkFlowPrivileges.EditSetupNotificationEmail;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { Success = false, Msg = GetModelError() });


            try
            {
                RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                SendEmailSetupModel oldEntity = null;
                // An existing code means this is an update, so the old setup is captured for
                // auditing before it changes.
                if (sendEmailSetupModel.SendEmailSetupCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = requestTypeRepository.GetSendEmailSetupById((int)sendEmailSetupModel.SendEmailSetupCode);
                }


                // With auto approval on, the up-level user type and the first-level hour window
                // are stored as zero, whatever was posted.
                if (sendEmailSetupModel.AutoApprovalRequest)
                {
                    sendEmailSetupModel.ToUpLevelUserTypeCode = 0;
                    sendEmailSetupModel.FLevelFromHourCount = 0;
                    sendEmailSetupModel.FLevelToHourCount = 0;

                }

                // A null SendEmailSetupCode means no setup exists yet. Add returns the new code,
                // which is written back so the audit step can re-read it.
                if (sendEmailSetupModel.SendEmailSetupCode != null)
                {
                    requestTypeRepository.EditSendEmailSetup(sendEmailSetupModel);
                }
                else
                {
                    sendEmailSetupModel.SendEmailSetupCode = requestTypeRepository.AddSendEmailSetup(sendEmailSetupModel);
                }

                bool IsSuccess;
                string errorMsg;
                // As in Save, zero or more counts as success here.
                if (requestTypeRepository.OperationResult >= 0)
                {
                    IsSuccess = true;
                    errorMsg = Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    IsSuccess = false;
                    errorMsg = Resources.ValidationMessageRes.SaveFailed;
                }

                if (IsSuccess && AppSettings.AuditingDataEnabled)
                {
                    // Both branches above leave SendEmailSetupCode set, so the cast has a value.
                    LogSendEmailSetupSave((int)sendEmailSetupModel.SendEmailSetupCode, oldEntity);
                }

                return Json(new { Success = IsSuccess, Msg = errorMsg });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationCustomLog, "Save Send Email Setup  Error");
            }
            return Json(new { Success = false, Msg = Resources.ValidationMessageRes.GeneralError });
        }


        private void LogSendEmailSetupSave(int sendEmailSetupCode, SendEmailSetupModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            Thread LogDataThread = new Thread(new ParameterizedThreadStart((t) =>
            {
                // The setup is re-read by code after saving, so the log records the stored values.
                var newEntity = new RequestTypeRepository(connectionString, CurrentLanguage).GetSendEmailSetupById(sendEmailSetupCode);

                var logObj = new LoggingModel();
                logObj.NewEntity = newEntity;
                logObj.OldEntity = oldEntity;
                logObj.Remarks = oldEntity == null ? "Inserting new Send Email Setup" : "Updating Send Email Setup";
                logObj.RemarksAr = oldEntity == null ? "إضافة نوع طلب جديد" : "تعديل نوع الطلب";
                logObj.AuditType = oldEntity == null ? AuditTypes.Inserting : AuditTypes.Updating;
                LogAsync(request, userCode, SystemMenus.Settings_RequestTemplate, new List<LoggingModel>() { logObj }, connectionString, loggingConnectionString);
            }));
            LogDataThread.IsBackground = true;
            LogDataThread.Start();
        }

        #endregion

        #region 
        public JsonResult GetRequestTypeData(int id)
        {
            // Returns a single request type by id as JSON, without groups and without a privilege
            // check.
            RequestTypeModel RequestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(id);
            return Json(RequestType, JsonRequestBehavior.AllowGet);
        }
        #endregion


        /// <summary>
        /// Cached in the browser for 60 seconds, like GetRequestTypes.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSubContractGroups()
        {
            List<SubContractGroupModel> subContractGroups = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetSubContractGroups();
            return Json(subContractGroups, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetSubContractGroupsAll()
        {
            // Unlike the cached call above, this returns RequestTypeGroupModel rows from
            // GetRequestTypesGroupsAll and is not cached.
            List<RequestTypeGroupModel> subContractGroups = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetRequestTypesGroupsAll();
            return Json(subContractGroups, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sends one test message using the sender settings posted on the form, not stored
        /// settings, so a configuration can be tried before it is saved. It is gated by the same
        /// privilege as saving a type.
        /// </summary>
        [HttpPost]
        public ActionResult TestSendEmailTo(RequestTypeModel model)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveRequestTypes)) return View(UnAuthorized);

            try
            {
                EmailSettings emailSetting = new EmailSettings();
                emailSetting.HostName = model.SenderHostName;
                emailSetting.FromAddress = model.SenderFrom;
                emailSetting.Password = model.SenderPassword;
                emailSetting.UserName = model.SenderUserName;
                emailSetting.DisplayName = model.SenderName;
                emailSetting.PortNumber = model.SenderPort;
                emailSetting.EnableSsl = model.IsEnableSSL;

                bool isSent;

                string SenderDesc;
                // The port-465 mode comes from a config parameter. Convert.ToBoolean accepts only
                // "True" or "False" in any case, and other text throws, which ends in the
                // GeneralError reply.
                bool WorkByPort465 = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkByPort465").ConfigValue);
                var subjectEn = "Test Email Settings For Rquest Type";
                var subjectAr = "Test Email Settings";

                List<System.Net.Mail.MailAddress> ListTo = new List<System.Net.Mail.MailAddress>();
                // MailAddress throws on a malformed test address, which is caught and answered
                // with GeneralError.
                ListTo.Add(new System.Net.Mail.MailAddress(model.TestSendEmailTo, ""));
                // On success the out text is replaced by the success message; on failure the text
                // set by the send method is returned as Msg.
                if (ExtentionMethods.SendMailWithEmbeddedImages(emailSetting, ListTo, null, null, null, subjectAr, subjectEn, null, WorkByPort465, out SenderDesc))
                {
                    isSent = true;
                    SenderDesc = Resources.ValidationMessageRes.MsgSendEmailSuccess;
                }
                else
                {
                    isSent = false;
                }

                bool IsSuccess = isSent;
                string msg = SenderDesc;
                return Json(new { Success = IsSuccess, Msg = msg });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationCustomLog, "Send Email Setup  Error");
            }
            return Json(new { Success = false, Msg = Resources.ValidationMessageRes.GeneralError });

        }

    }
}
