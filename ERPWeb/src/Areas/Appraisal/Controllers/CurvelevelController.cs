/*
 * Manages curve level records through a Kendo grid page. Index and the grid read show the list:
 * the read converts the grid's request into a paging request for the app service and converts the
 * paged result back for the grid. The Save pair first builds a stamped model for the form and then
 * persists the posted model. Delete refuses any level that a curve still uses. When data auditing
 * is enabled, Save and Delete read the record before and after the change. They then hand the
 * snapshots to the LogData* helpers, which write the audit entries on background threads.
 */
using BLL.Appraisal;
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using static ERPWeb.Helper.DateUtilities;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class CurvelevelController : BaseController
    {
        private readonly ICurvelevelAppService _curvelevelAppService;
        private readonly ICurveAppService _curveAppService;

        // GET: /Appraisal/Curvelevel/
        public CurvelevelController(ICurvelevelAppService curvelevelAppService, ICurveAppService curveAppService)
        {
            _curvelevelAppService = curvelevelAppService;
            _curveAppService = curveAppService;
        }

        [Audit]
        public ActionResult Index()
        {
            // Without the view privilege the action returns the UnAuthorized view instead of the
            // page.
            if (!CheckAuthorization((int)AppraisalPrivileges.ViewLevel))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        public ActionResult Curvelevel_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {

            // Despite its name, exception holds the paged result of the search, not an error.
            var exception = _curvelevelAppService.GetAll(search, CurrentLanguage, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(exception), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {

            // A null id means a new record, which needs the add privilege; any id means editing,
            // which needs the update privilege.
            var accessPrivilege = id == null ? AppraisalPrivileges.AddLevel : AppraisalPrivileges.UpdateLevel;
            if (!CheckAuthorization((int)accessPrivilege))
            {
                return View(UnAuthorized);
            }
            AppraisallevelModel AppraisallevelModel;
            // The same client-side timestamp is used for either stamp, so creation and
            // modification dates follow the user's clock rather than UTC.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            if (id != null)
            {
                // Editing loads the stored record and stamps it with the current user and time, so
                // the posted form carries these values back to the POST Save.
                AppraisallevelModel = _curvelevelAppService.GetById(id.Value);
                AppraisallevelModel.ModifiedBy = CurrentUser.UserCode;
                AppraisallevelModel.ModificationDate = clientDateTime;
                AppraisallevelModel.CanUpdate = true;

            }
            else
            {
                AppraisallevelModel = new AppraisallevelModel();
                AppraisallevelModel.CreatedBy = CurrentUser.UserCode;
                AppraisallevelModel.CreationDate = clientDateTime;
                // CanUpdate is set to true on both paths, so the form always opens editable.
                AppraisallevelModel.CanUpdate = true;


            }
            // Ajax requests get only the partial view, so the form can be embedded in an existing
            // page; other requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(AppraisallevelModel);
            return View(AppraisallevelModel);
        }
        [HttpPost]
        public ActionResult Save(AppraisallevelModel model)
        {

            // The POST checks a single save privilege for both inserts and updates, unlike the
            // GET, which picks add or update.
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveLevel))
            {
                return View(UnAuthorized);
            }

            // Validation failures come back as JSON with the model errors, matching the other JSON
            // replies, and the service is never called.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }
            try
            {
                AppraisallevelModel oldEntity = null;
                // A non-null AppraisallevelCode marks an update, so the stored record is
                // snapshotted before it is overwritten; for an insert oldEntity stays null, which
                // LogDataSave reads as an add.
                if (model.AppraisallevelCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _curvelevelAppService.GetById(model.AppraisallevelCode.GetValueOrDefault());
                }

                // Save returns a count of affected records, and any count above zero counts as
                // success.
                var affectedRecords = _curvelevelAppService.Save(model) > 0;
                var returnMessage = affectedRecords ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.SaveFailed;



                if (affectedRecords && AppSettings.AuditingDataEnabled)
                {
                    // The record is read again after the save, so the audit entry holds the stored
                    // values rather than the posted ones.
                    var newEntity = _curvelevelAppService.GetById(model.AppraisallevelCode.GetValueOrDefault());
                    LogDataSave(oldEntity, newEntity);
                }

                return Json(new { Success = affectedRecords, Message = returnMessage });
            }
            catch (Exception ex)
            {
                // Errors are written to the error log and control falls through to the
                // GeneralError reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Curve level Error");
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds one audit entry: AddData when there is no old snapshot, otherwise ModifyData with
        /// both versions.
        /// </summary>
        private void LogDataSave(AppraisallevelModel oldEntity, AppraisallevelModel newEntity)
        {
            // Request, user code and both connection strings are read here, before the thread
            // starts, so the delegate uses values taken while the request is still being served.
            var request = HttpContext.Request;
            int userId = CurrentUser.UserCode;
            string connString = ConnectionString;
            string loggingConnString = LoggingConnectionString;

            // The delegate's data parameter is never used, and Start is called without an
            // argument.
            var t = new System.Threading.Thread(delegate (object data)
            {
                var loggingModels = new List<LoggingModel>();
                if (oldEntity == null)
                {
                    loggingModels.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Curve level",
                        RemarksAr = "إضافة مستويات المنحني",
                        AuditType = AuditTypes.AddData
                    });
                }
                else
                {
                    var Remarks = "Updating Curve level";
                    var RemarksAr = "تعديل مستويات المنحني";
                    loggingModels.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = Remarks,
                        RemarksAr = RemarksAr,
                        AuditType = AuditTypes.ModifyData
                    });
                }

                LogAsync(request, userId, SystemMenus.Curvelevel, loggingModels, connString, loggingConnString);
            })
            {
                // As a background thread it does not keep the process alive, so a pending log
                // write can be lost at shutdown.
                IsBackground = true

            };
            t.Start();
        }
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteLevel))
            {
                return View(UnAuthorized);
            }
            try
            {
                var isDeleted = false;
                string returnMessage;

                AppraisallevelModel oldEntity = null;
                // The snapshot has to be taken before removal, because the record cannot be read
                // once it is deleted.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _curvelevelAppService.GetById(id);
                }

                // A level that a curve still uses is rejected with a specific message, and nothing
                // is removed.
                if (_curveAppService.levelExistInCurve(id))
                {
                    return Json(new { Success = false, Message = Models.Appraisal.Resources.CurvelevelRes.MsgCantDeleteRelatedToCurve });
                }

                if (_curvelevelAppService.Remove(id) > 0)
                {
                    isDeleted = true;
                    returnMessage = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    returnMessage = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                // Only an actual removal is audited, using the snapshot taken before the delete.
                if (isDeleted && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { Success = isDeleted, Message = returnMessage });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Curve level Error");
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes a single RemoveData entry that holds the deleted record, using the same
        /// background-thread pattern as LogDataSave.
        /// </summary>
        private void LogDataDelete(AppraisallevelModel oldEntity)
        {
            var request = HttpContext.Request;
            int userId = CurrentUser.UserCode;
            string connString = ConnectionString;
            string loggingConnString = LoggingConnectionString;

            var t = new System.Threading.Thread(delegate (object data)
            {
                var Remarks = "Removing Curve level";
                var RemarksAr = "حذف مستويات المنحني";
                var loggingModels = new List<LoggingModel>();
                loggingModels.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = Remarks,
                    RemarksAr = RemarksAr,
                    AuditType = AuditTypes.RemoveData
                });

                LogAsync(request, userId, SystemMenus.Curvelevel, loggingModels, connString, loggingConnString);
            })
            {
                IsBackground = true
            };
            t.Start();
        }
    }
}
