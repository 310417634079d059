/*
 * Manages curve types: a paged search grid, an unpaged list of all curves, the appraisal levels
 * linked to a curve, an add/edit form, saving and deleting. Before saving, the posted curve's
 * level codes go to the level service. Each negative result it returns is mapped to its own
 * validation message, and no save is made in that case. Save and Delete check privileges first and
 * treat a returned count above zero as success. When data auditing is on, they read the curve
 * before and after the change and write audit entries on background threads.
 */
using ERPWeb.Controllers;
using BLL.Appraisal;
using Kendo.Mvc.UI;
using DALTATOArchitectureBase.Paging;
using Models.Appraisal;
using Models.Base;
using System.Collections.Generic;
using Kendo.Mvc.Extensions;
using Models.Base.Resources;
using System;
using System.Linq;
using BLL.Base;
using BLL.Common;
using System.Web.Mvc;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class CurveTypeController : BaseController
    {
        /// <summary>
        /// Curve service: searches, reads, saves and removes curves, and lists a curve's linked
        /// levels.
        /// </summary>
        private readonly ICurveAppService _curveTypeAppService;
        /// <summary>
        /// Level service: loads appraisal levels and validates a set of level codes.
        /// </summary>
        private readonly ICurvelevelAppService _curvelevelAppService;

        public CurveTypeController(ICurveAppService CurveTypeAppService, ICurvelevelAppService curvelevelAppService)
        {
            _curveTypeAppService = CurveTypeAppService;
            _curvelevelAppService = curvelevelAppService;
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SearchCurveType))
                return View(UnAuthorized);

            return View();
        }

        /// <summary>
        /// Translates the Kendo request into a paging request and converts the paged result back
        /// for the grid.
        /// </summary>
        public ActionResult CurveType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            var pagingResult = _curveTypeAppService.GetAll(search, CurrentLanguage, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns every curve without paging, for dropdown-style consumers.
        /// </summary>
        public JsonResult GetAllCurve()
        {
            var reportRepository = new ReportsRepository(ConnectionString, CurrentLanguage);
            var curves = _curveTypeAppService.GetAllCurve();

            return Json(curves, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Takes the level codes linked to the curve, then loads the full level models for those
        /// codes. A null, zero or negative curveCode gives an empty grid.
        /// </summary>
        public ActionResult Curvedlevel_Read([DataSourceRequest] DataSourceRequest request, int? curveCode)
        {
            List<AppraisallevelModel> Appraisallevels = new List<AppraisallevelModel>();
            if (curveCode != null && curveCode > 0)
            {
                var Appraisallevelcodes = _curveTypeAppService.GetCurvedlevels((int)curveCode).Select(x => x.AppraisallevelCode).ToList();
                Appraisallevels = _curvelevelAppService.GetAllByCodes(Appraisallevelcodes);
            }
            return Json(Appraisallevels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// The presence of an id selects the privilege: Save(5) requires EditCurveType, while
        /// Save() requires AddCurveType. The level list goes to ViewBag for the form's level
        /// choices.
        /// </summary>
        public ActionResult Save(int? id)
        {
            var privilege = id.HasValue ? AppraisalPrivileges.EditCurveType : AppraisalPrivileges.AddCurveType;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            ViewBag.Appraisallevels = _curvelevelAppService.GetAll(CurrentLanguage);
            CurveModel result;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // Editing loads the curve and stamps the modifier. Adding creates an empty curve and
            // stamps the creator, both with the client's local time.
            if (id.HasValue)
            {
                result = _curveTypeAppService.GetById(id.Value);
                result.ModifiedBy = CurrentUser.UserCode;
                result.ModificationDate = clientDateTime;
            }
            else
            {
                result = new CurveModel();
                result.CreatedBy = CurrentUser.UserCode;
                result.CreationDate = clientDateTime;
            }

            // Ajax requests get a partial view, and all other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(result);

            return View(result);
        }




        /// <summary>
        /// The posted form needs SaveCurveType whether it adds or edits.
        /// </summary>
        [HttpPost]
        public ActionResult Save(CurveModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveCurveType))
                return View(UnAuthorized);
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                CurveModel oldEntity = null;
                // A non-null CurveCode marks an edit. The snapshot is taken only then and only
                // with auditing on, so a null oldEntity later means an insert was logged.
                if (model.CurveCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _curveTypeAppService.GetById(model.CurveCode.Value);
                }

                // If Curvedlevels is null, Select throws, and the catch block below turns that
                // into GeneralError.
                var appraisalsLevelsCodes = model.Curvedlevels.Select(p => p.AppraisallevelCode).ToList();

                // Going by the resource names, -1 means a percentage outside 1 to 100, -2 means
                // overlapping ranges, -3 means the maximum employee percentage is not 100, and -4
                // means the segments do not cover all proportions. Any other value continues to
                // the save.
                var result = _curvelevelAppService.CheckOverlapAndPercentage(appraisalsLevelsCodes);
                if (result == -1)
                {
                    return Json(new { success = false, message = Models.Appraisal.Resources.CurveRes.msgPercentageShouldBeFromOneToHundred });
                }
                else if (result == -2)
                {
                    return Json(new { success = false, message = Models.Appraisal.Resources.CurveRes.msgPercentageShouldBeNotOverlap });
                }
                else if (result == -3)
                {
                    return Json(new { success = false, message = Models.Appraisal.Resources.CurveRes.msgMaxEmployeePercentageShouldBeHundred });
                }
                else if (result == -4)
                {
                    return Json(new { success = false, message = Models.Appraisal.Resources.CurveRes.msgSegmentscurvemustcontainallproportions });
                }
                
                var isSuccess = _curveTypeAppService.Save(model) > 0;
                var message = isSuccess ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                if (isSuccess && AppSettings.AuditingDataEnabled)
                {
                    // Re-reading by CurveCode after the save records the stored state in the audit
                    // log.
                    var newEntity = _curveTypeAppService.GetById(model.CurveCode.Value);
                    LogDataSave(oldEntity, newEntity);
                }
                return Json(new { success = isSuccess, message = message });
            }
            catch (Exception ex)
            {
                // Any exception is logged and falls through to the GeneralError response.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Curve Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// A null oldEntity produces a single Insert entry. Otherwise one Update entry carries both
        /// versions.
        /// </summary>
        private void LogDataSave(CurveModel oldEntity, CurveModel newEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            // The thread uses only values captured above, not the controller's request state.
            new System.Threading.Thread(delegate (object t)
            {
                var loggingEntities = new List<LoggingModel>();
                if (oldEntity == null)
                {
                    loggingEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Curve Type",
                        RemarksAr = "إضافة نوع المنحني",
                        AuditType = AuditTypes.Insert
                    });
                }
                else
                {
                    var remarks = "Updating Curve Type";
                    var remarksAr = "تعديل نوع المنحني";

                    loggingEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }

                LogAsync(request, userCode, SystemMenus.CurveType, loggingEntities, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Deletion requires DeleteCurveType.
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteCurveType))
                return View(UnAuthorized);

            try
            {

                var isSuccess = false;
                string message;
                CurveModel oldEntity = null;
                // The curve must be read before Remove, because afterwards it can no longer be
                // loaded for the audit record.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _curveTypeAppService.GetById(id);
                }
                // A removed count of zero yields DeleteFailed with success = false, and no audit
                // entry is written.
                if (_curveTypeAppService.Remove(id) > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (isSuccess && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new { success = isSuccess, message = message });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Curve Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Only the old entity is logged, as a single Delete entry, on a background thread with
        /// values captured on the request thread.
        /// </summary>
        private void LogDataDelete(CurveModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread(delegate (object t)
            {
                var remarks = "Removing Curve Type";
                var remarksAr = "حذف نوع المنحني";

                var loggingEntities = new List<LoggingModel>();
                loggingEntities.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });
                LogAsync(request, userCode, SystemMenus.CurveType, loggingEntities, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }
    }
}
