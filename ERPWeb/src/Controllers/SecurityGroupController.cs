/*
 * Manages security groups through an index page, a paged grid read, an add/edit form with save, a
 * default-group check, delete, a report page filtered by group code, and two lookup lists cached
 * for a minute. Save and Delete pick the Add, Edit or Delete privilege, call the repository, and
 * treat a positive OperationResult as success. When AppSettings.AuditingDataEnabled is set, the
 * stored group is read before the change. After a successful change, LogDataSave or LogDataDelete
 * starts a background thread that builds a LoggingModel and hands it to LogAsync. Exceptions in
 * Save and Delete are written through LogInterface and answered with the general error message.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Common;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.WorkFlow;
using System.Collections.Generic;
using Models.Logging;
using BLL.Logging;
using System.Threading;
using Models.DALTATOWebClients;
using DALTATOArchitectureBase.Paging;
using SharedRes = Models.Base.Resources.ValidationMessageRes;
namespace ERPWeb.Controllers
{
    /// <summary>
    /// Security Group Controller
    /// </summary>
    public class SecurityGroupController : BaseController
    {
        #region SecurityGroup
        /// <summary>
        /// Get Index
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.SecurityGroupScreen))
            {
                return View(UnAuthorized);
            }
            return View();
        }
        public ActionResult SecurityGroup_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's Kendo request is converted to a paging request. GetAll filters the groups
            // by the quick search model and the current user code. The paging result is then
            // converted back into a data source result for the grid.
            SecurityGroupRepository securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            PagingResult<SecurityGroupModel> result = securityGroupRepository.GetAll(search, CurrentUser.UserCode
                , ConvertDataSourceRequestToPagingRequest(request));

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get Save
        /// </summary>
        public ActionResult Save(int? id)
        {
            // The privilege depends on whether an id is supplied. For example, Save(5) requires
            // Edit and Save() requires Add.
            CommonPrivileges permission = id.HasValue ? CommonPrivileges.Edit : CommonPrivileges.Add;

            if (!CheckAuthorization((int)permission))
            {
                return View(UnAuthorized);
            }

            SecurityGroupModel model;
            var securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            if (id.HasValue)
            {
                model = securityGroupRepository.GetById(id.Value);
            }
            else
            {
                model = new SecurityGroupModel();
                // A new group starts with IsEditable set to true, while an existing group keeps
                // whatever GetById returned.
                model.IsEditable = true;
            }

            // Ajax calls receive only the partial view. A normal navigation receives the full page
            // with the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        public ActionResult CheckDefaultGroup(SecurityGroupModel model)
        {
            // The same Add/Edit rule applies here, keyed on whether the posted model already has a
            // SecurityGroupCode.
            if (!CheckAuthorization((int)(model.SecurityGroupCode.HasValue ? CommonPrivileges.Edit : CommonPrivileges.Add)))
            {
                return View(UnAuthorized);
            }

            // Only a group marked IsDefault is checked against the repository, and the answer is
            // the negation of CheckDefaultGroup. When CheckDefaultGroup returns true, the client
            // gets result false. A non-default group always gets result true.
            if (model.IsDefault)
            {
                var securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
                return Json(new { result = !securityGroupRepository.CheckDefaultGroup(model) });
            }
            else
            {
                return Json(new { result = true });
            }
        }

        [HttpPost]
        public ActionResult Save(SecurityGroupModel model)
        {
            if (!CheckAuthorization((int)(model.SecurityGroupCode.HasValue ? CommonPrivileges.Edit : CommonPrivileges.Add)))
            {
                return View(UnAuthorized);
            }
            // An invalid model returns the model-state messages without reading or writing the
            // database.
            if (!ModelState.IsValid)
            {
                return Json(new { result = false, msg = GetModelError() });
            }

            var securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);

            bool isEditMode = model.SecurityGroupCode.HasValue;
            SecurityGroupModel beforeEditModel = null;
            // The stored row is read before the edit only in edit mode with auditing on. For an
            // add, beforeEditModel stays null, and LogDataSave treats a null old entity as an
            // insert.
            if (isEditMode && AppSettings.AuditingDataEnabled)
            {
                beforeEditModel = securityGroupRepository.GetById(model.SecurityGroupCode.Value);
            }

            try
            {
                bool IsSuccess = false;
                string msg;

                //check duplicated Level and General Type
                if(securityGroupRepository.CheckDuplicatedSecurityGroupLevelAndGenralType(model))
                {
                    // The duplicate Level/General Type rule rejects the save before any Add or
                    // Edit. The label text is the Arabic name when the current language is Arabic
                    // and the plain name otherwise, and both labels are formatted into the
                    // resource message.
                    string levelLabel = (CurrentLanguage == Languages.Arabic) ? CommonHelper.GetLabelName("Level").Arabic_Name : CommonHelper.GetLabelName("Level").Name;
                    string generalTypeLabel = (CurrentLanguage == Languages.Arabic) ? CommonHelper.GetLabelName("GeneralType").Arabic_Name : CommonHelper.GetLabelName("GeneralType").Name;
                    msg = string.Format(Models.Common.Resources.SecurityGroupRes.MsgHaveDuplicatedLevelWithGeneralType,levelLabel, generalTypeLabel);
                    return Json(new { result = false, msg });
                }

                // Add returns the new key and stores it on the model. LogDataSave can then re-read
                // the saved row by SecurityGroupCode.
                if (model.SecurityGroupCode.HasValue)
                {
                    securityGroupRepository.Edit(model);
                }
                else
                {
                    model.SecurityGroupCode = securityGroupRepository.Add(model);
                }

                // OperationResult set by Edit or Add decides the outcome: any positive value is
                // success, and zero or negative gives SaveFailed. The audit log is written only on
                // success.
                if (securityGroupRepository.OperationResult > 0)
                {
                    IsSuccess = true;
                    msg = SharedRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        LogDataSave(model.SecurityGroupCode.Value, beforeEditModel);
                    }
                }
                else
                {
                    IsSuccess = false;
                    msg = SharedRes.SaveFailed;
                }
                return Json(new { result = IsSuccess, msg });
            }
            catch (Exception ex)
            {
                // After logging the exception, control falls through to the GeneralError response
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Security Group Error");
            }
            return Json(new { result = false, msg = SharedRes.GeneralError });
        }

        private void LogDataSave(int securityGroupCode, SecurityGroupModel oldEntity)
        {
            // The request, user code and connection strings are read on the request thread into
            // locals. The background thread then uses these captured values instead of the
            // controller's properties.
            HttpRequestBase httpRequestBase = HttpContext.Request;
            int beUserCode = CurrentUser.UserCode;
            String _connectionString = ConnectionString;
            String _loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {

                SecurityGroupRepository securityGroupRepository = new SecurityGroupRepository(_connectionString, CurrentLanguage);
                // The saved row is re-read so the log holds its current state as NewEntity. A null
                // oldEntity selects the insert remarks and AuditTypes.Insert. Otherwise the update
                // remarks and AuditTypes.Update are used.
                SecurityGroupModel newEntity = securityGroupRepository.GetById(securityGroupCode);

                LoggingModel log = new LoggingModel()
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = (oldEntity == null) ? "Inserting Security Group " : "Updating Security Group ",
                    RemarksAr = (oldEntity == null) ? "إضافة مجموعة المستخدمين " : "تعديل مجموعة المستخدمين ",
                    AuditType = (oldEntity == null) ? AuditTypes.Insert : AuditTypes.Update
                };

                LogAsync(httpRequestBase, beUserCode, SystemMenus.SecurityGroup
                   , new List<LoggingModel>() { log }
                   , _connectionString, _loggingConnectionString);
            }))
            { IsBackground = true };
            // Because the thread is a background thread, it does not keep the process alive. Start
            // returns at once, so the JSON response is not held up by logging.
            thread.Start();
        }

        ///Delete
        [HttpPost]
        public ActionResult Delete(int id)
        {

            if (!CheckAuthorization((int)CommonPrivileges.Delete))
            {
                return View(UnAuthorized);
            }
            var securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            SecurityGroupModel beforeEditModel=null;
            // The row is captured before deletion because it cannot be read back afterwards. It
            // becomes the OldEntity of the delete audit entry.
            if (AppSettings.AuditingDataEnabled)
            {
                beforeEditModel = securityGroupRepository.GetById(id);
            }
          
            try
            {
                securityGroupRepository.Delete(id);

                bool IsSuccess;
                string msg;
                // OperationResult is mapped to a message: positive means DeleteSuccess.
                // CannotDeleteDefaultGroup and RelatedToOtherRecs each have a specific message,
                // and any other value gives DeleteFailed.
                if (securityGroupRepository.OperationResult > 0)
                {
                    IsSuccess = true;
                    msg = SharedRes.DeleteSuccess;
                }
                else
                {
                    IsSuccess = false;
                    if (securityGroupRepository.OperationResult == OperationReturnValues.CannotDeleteDefaultGroup)
                        msg = Models.Common.Resources.SecurityGroupRes.MsgCannotDeleteDefaultGroup;
                    else if (securityGroupRepository.OperationResult == OperationReturnValues.RelatedToOtherRecs)
                        msg = Models.Common.Resources.SecurityGroupRes.MsgSecurityGroupRelatedToSecurityUsers;
                    else
                        msg = SharedRes.DeleteFailed;
                }

                // The delete is logged only when it succeeded and auditing is on. beforeEditModel
                // is non-null in that case because it was read under the same setting.
                if (IsSuccess && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(beforeEditModel);
                }

                return Json(new { result = IsSuccess, msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Security Group Error");
            }
            return Json(new { result = false, msg = SharedRes.GeneralError });
        }

        private void LogDataDelete(SecurityGroupModel oldEntity)
        {
            // The same request-thread values are captured as in LogDataSave. The thread writes a
            // single Delete entry that carries only the OldEntity.
            HttpRequestBase httpRequestBase = HttpContext.Request;
            int beUserCode = CurrentUser.UserCode;
            String _connectionString = ConnectionString;
            String _loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                String remarks = "Removing Security Group";
                String remarksAr = "حذف مجموعة المستخدمين  ";
                List<LoggingModel> logs = new List<LoggingModel>();
                logs.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });
                LogAsync(httpRequestBase, beUserCode, SystemMenus.SecurityGroup
                       , logs
                       , _connectionString, _loggingConnectionString);
            }))
            { IsBackground = true };
            thread.Start();
        }


        /// <summary>
        /// To Report
        /// </summary>
        /// 
        public ActionResult Report(int id)
        {
            // The report view receives a where clause on SecurityGroupCode. For example, id 7
            // gives " where [SecurityGroup].[SecurityGroupCode]=7".
            ViewBag.Filter = " where [SecurityGroup].[SecurityGroupCode]=" + id;
            if (Request.IsAjaxRequest())
            {
                return PartialView("Report");
            }

            return View("Report");
        }

        #endregion

        #region GetList

        /// <summary>
        /// The list is cached on the client for 60 seconds, so a group added within that minute may
        /// not appear until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSecurityGroups()
        {
            var securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            // The groups returned are those the repository yields for the current user's code.
            List<SecurityGroupModel> securityGroups = securityGroupRepository.GetSecurityGroups(CurrentUser.UserCode);
            return Json(securityGroups, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetUserTypes()
        {
            var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            // Only these four user types are offered: Admin, Principal, EmployeeManager and
            // HREmployee.
            int[] userTypes = new int[] { (int)UserTypes.Admin, (int)UserTypes.Principal
                , (int)UserTypes.EmployeeManager , (int)UserTypes.HREmployee };
            List<UserTypeModel> securityGroups = lookupRepository.GetUserTypesAvailable(userTypes);
            return Json(securityGroups, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
