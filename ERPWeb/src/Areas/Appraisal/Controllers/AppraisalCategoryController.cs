/*
 * Serves the appraisal-category screens: an index page with its Kendo grid read, an add/edit form
 * and its post, a delete action, and three cached JSON lookups. Each action except the grid read
 * and the lookups first checks a privilege with CheckAuthorization and returns the UnAuthorized
 * view if that fails. Every read and write goes through IAppraisalCategoryAppService. When
 * AppSettings.AuditingDataEnabled is on, Save and Delete read the record before and after the
 * change and hand the snapshots to LogDataSave or LogDataDelete, which build audit entries on a
 * background thread. Save and Delete answer with a JSON Tuple of a success flag and a resource
 * message, and any exception is written to LogInterface and answered with the general error
 * message.
 */
using BLL.Appraisal;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using BLL.Common;
using Models.Appraisal.Resources;
using Models.Common.Resources;
using AppSettings = Models.Common.AppSettings;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AppraisalCategoryController : BaseController
    {
        #region Private Members

        /// <summary>
        /// Service given by the constructor; the only data source the actions use.
        /// </summary>
        readonly IAppraisalCategoryAppService _appraisalCategoryAppService;

        #endregion

        #region Constructors

        public AppraisalCategoryController(IAppraisalCategoryAppService appraisalCategoryAppService)
        {
            _appraisalCategoryAppService = appraisalCategoryAppService;
        }

        #endregion

        #region ActionResults

        #region Index Records

        [Audit]
        public ActionResult Index()
        {
            // check user authorization
            if (!CheckAuthorization((int)AppraisalPrivileges.ViewAppraisalCategory))
                return View(UnAuthorized);
            return View();
        }

        /// <summary>
        /// Grid source: converts Kendo's DataSourceRequest into the service's paging request,
        /// queries with the quick-search filter and the current language, then converts the
        /// PagingResult back for Kendo. AllowGet lets the grid read it by GET.
        /// </summary>
        public ActionResult AppraisalCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            PagingResult<AppraisalCategoryModel> result = _appraisalCategoryAppService.GetAll(
                searchModel, CurrentLanguage, ConvertDataSourceRequestToPagingRequest(request));

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        #endregion Index Records

        #region Add And Update Records

        public ActionResult Save(int? id)
        {
            // An id means editing and needs UpdateAppraisalCategory; no id means adding and needs
            // AddAppraisalCategory.
            AppraisalPrivileges permission = id.HasValue
                ? AppraisalPrivileges.UpdateAppraisalCategory
                : AppraisalPrivileges.AddAppraisalCategory;
            // check user authorization
            if (!CheckAuthorization((int)permission))
                return View(UnAuthorized);
            AppraisalCategoryModel model;
            // One client-local time feeds both the Gregorian and the Hijri stamp, so the two
            // describe the same moment.
            DateTime now = GetClientDateTime(DateTime.UtcNow);
            if (id.HasValue)
            {
                // Editing only refreshes the modifier fields; the creation fields keep their
                // loaded values.
                model = _appraisalCategoryAppService.GetById(id.Value);
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = now;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(now);
            }
            else
            {
                model = new AppraisalCategoryModel();
                model.MinPerformanceIndicatorElements = 0; //not allow in kendo numeric texbox to set value to null, so will set the value to 0
                model.MinCompetencyElements = 0; //not allow in kendo numeric texbox to set value to null, so will set the value to 0
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = now;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(now);
            }
            // An Ajax request gets the partial view for embedding in the calling page; a normal
            // request gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        /// <summary>
        /// One privilege, SaveAppraisalCategory, guards both insert and update posts, unlike the
        /// GET form, which tells them apart. Invalid input is not redisplayed; the client gets
        /// false with the model error text.
        /// </summary>
        [HttpPost]
        public ActionResult Save(AppraisalCategoryModel model)
        {
            // check user authorization
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveAppraisalCategory))
                return View(UnAuthorized);
            if (!ModelState.IsValid)
                return Json(Tuple.Create(false, GetModelError()));
            try
            {
                // The before snapshot is read only for an update (code present) with auditing on.
                // A null oldEntity later tells LogDataSave to record an insert.
                AppraisalCategoryModel oldEntity = null;
                if (model.AppraisalCategoryCode != null && AppSettings.AuditingDataEnabled)
                    oldEntity = _appraisalCategoryAppService.GetById(model.AppraisalCategoryCode.Value);
                // Only a positive return from the service counts as success; zero or a negative
                // value gives SaveFailed.
                bool isSuccessful = _appraisalCategoryAppService.Save(model) > 0;
                string operationResult = isSuccessful ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                //log user data
                if (isSuccessful && AppSettings.AuditingDataEnabled)
                {
                    // The after state is read back from the service, so the audit shows what was
                    // stored. A null code is read as id 0 here.
                    AppraisalCategoryModel newEntity = _appraisalCategoryAppService.GetById(model.AppraisalCategoryCode.GetValueOrDefault());
                    LogDataSave(oldEntity, newEntity);
                }
                return Json(Tuple.Create(isSuccessful, operationResult));
            }
            catch (Exception e)
            {
                // The exception is logged and execution falls through to the general-error reply,
                // so the client always receives a JSON tuple.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Appraisal Category Error");
            }
            return Json(Tuple.Create(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// With no old entity, one Insert entry is logged. Otherwise one Update entry for the
        /// category itself, then one Delete entry per old child type and one Insert entry per new
        /// one, so child changes are recorded as a full replace. For example, 2 old types and 3 new
        /// types give 1 + 2 + 3 = 6 entries.
        /// </summary>
        private void LogDataSave(AppraisalCategoryModel oldEntity, AppraisalCategoryModel newEntity)
        {
            // for performance , create new thread to log user audit,
            // get required data from http context before passing it to thread job
            var workingContext = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            string webConnection = ConnectionString;
            string loggingConnection = LoggingConnectionString;
            var logThread = new Thread(t =>
            {
                var loggingModels = new List<LoggingModel>();
                if (oldEntity == null)
                {
                    loggingModels.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Appraisal Category",
                        RemarksAr = "إضافة فئة تقييم",
                        AuditType = AuditTypes.Insert
                    });
                }
                else
                {
                    // The child lists are copied before AppraisalCategoryTypes is set to null on
                    // both entities, so the Update entry holds only the category's own fields and
                    // the children are logged separately below. The List copy constructor throws
                    // if either collection is null.
                    List<AppraisalCategoryTypeModel> oldModelProperty =
                        new List<AppraisalCategoryTypeModel>(oldEntity.AppraisalCategoryTypes);
                    List<AppraisalCategoryTypeModel> newModelProperty =
                        new List<AppraisalCategoryTypeModel>(newEntity.AppraisalCategoryTypes);
                    oldEntity.AppraisalCategoryTypes = null;
                    newEntity.AppraisalCategoryTypes = null;

                    string removeActionArLog = "Updating Appraisal Category";
                    string removeActionEnLog = "تعديل فئة تقييم";
                    loggingModels.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = removeActionArLog,
                        RemarksAr = removeActionEnLog,
                        AuditType = AuditTypes.Update
                    });

                    foreach (AppraisalCategoryTypeModel model in oldModelProperty)
                    {
                        loggingModels.Add(new LoggingModel
                        {
                            OldEntity = model,
                            Remarks = removeActionArLog,
                            RemarksAr = removeActionEnLog,
                            AuditType = AuditTypes.Delete
                        });
                    }
                    foreach (AppraisalCategoryTypeModel model in newModelProperty)
                    {
                        loggingModels.Add(new LoggingModel
                        {
                            NewEntity = model,
                            Remarks = removeActionArLog,
                            RemarksAr = removeActionEnLog,
                            AuditType = AuditTypes.Insert
                        });
                    }
                }

                // All entries go out in one LogAsync call under the AppraisalCategory menu, using
                // the values captured before the thread started.
                LogAsync(workingContext, currentUserCode, SystemMenus.AppraisalCategory, loggingModels,
                    webConnection, loggingConnection);
            })
            { IsBackground = true };
            logThread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            // check user authorization
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteAppraisalCategory))
                return View(UnAuthorized);
            try
            {
                bool isSuccessful = false;
                string operationResult;
                // The snapshot must be read before Remove, since the record can no longer be read
                // once removed.
                AppraisalCategoryModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = _appraisalCategoryAppService.GetById(id);
                int result = _appraisalCategoryAppService.Remove(id);
                // Positive means deleted; -1 is the service's signal that the category may not be
                // deleted and shows MsgCantDeleteAppraisalCategory; any other value gives
                // DeleteFailed. Only a successful delete is audited.
                if (result > 0)
                {
                    isSuccessful = true;
                    operationResult = ValidationMessageRes.DeleteSuccess;
                }
                else if (result == -1)
                {
                    operationResult = AppraisalCategoryRes.MsgCantDeleteAppraisalCategory;
                }
                else
                {
                    operationResult = ValidationMessageRes.DeleteFailed;
                }
                //log user data
                if (isSuccessful && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
                return Json(Tuple.Create(isSuccessful, operationResult));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Appraisal Category Error");
            }
            return Json(Tuple.Create(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Records one Delete entry holding the removed category, using the same
        /// capture-then-thread pattern as LogDataSave.
        /// </summary>
        private void LogDataDelete(AppraisalCategoryModel oldEntity)
        {
            // for performance , create new thread to log user audit,
            // get required data from http context before passing it to thread job
            var workingContext = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            string webConnection = ConnectionString;
            string loggingConnection = LoggingConnectionString;
            var logThread = new Thread(t =>
            {
                string removeActionArLog = "Removing Appraisal Category";
                string removeActionEnLog = "حذف فئة تقييم";
                var loggingModels = new List<LoggingModel>();
                loggingModels.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = removeActionArLog,
                    RemarksAr = removeActionEnLog,
                    AuditType = AuditTypes.Delete
                });
                LogAsync(workingContext, currentUserCode, SystemMenus.AppraisalCategory, loggingModels,
                    webConnection, loggingConnection);
            })
            { IsBackground = true };
            logThread.Start();
        }
        #endregion Add And Update Records

        #endregion

        #region Json Actions

        /// <summary>
        /// The response is cached for 60 seconds, so after a save or delete this list can be up to
        /// a minute out of date. The false argument is what the service receives for these
        /// categories.
        /// </summary>
        [OutputCache(Duration = 60)]
        public JsonResult GetAppraisalCategoriesThatNotCalculated()
        {
            IList<AppraisalCategoryModel> records = _appraisalCategoryAppService.GetAppraisalCategories(false);
            return Json(records, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetCategoryType(int appraisalCategoryCode)
        {
            // Lists the category types of the given category, cached like the other lookups.
            IList<CategoryTypeModel> records = _appraisalCategoryAppService.GetCategoryType(appraisalCategoryCode);
            return Json(records, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetAppraisalCategoriesForManagers()
        {
            // Lists the categories returned for managers, also cached for 60 seconds.
            IList<AppraisalCategoryModel> records = _appraisalCategoryAppService.GetAppraisalCategoriesForManagers();
            return Json(records, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
