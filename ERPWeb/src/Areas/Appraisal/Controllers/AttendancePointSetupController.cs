/*
 * Maintains attendance point setups: a paged grid read with quick search, a GET Save that prepares
 * the create or edit form, a POST Save that validates and stores a setup, and Delete. The GET form
 * flattens stored child collections into the model's separate fields and lists. It also pads the
 * penalty list with a zero-valued row for each penalty type from the workflow API that the setup
 * lacks. POST Save and Delete follow the same sequence: permission check, a before-snapshot when
 * data auditing is enabled, the service call, a message chosen from the return code, then audit
 * records built on a background thread. ValidateSetup runs before every save and can reject it
 * with a message from the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Appraisal;
using BLL.Base;
using Models.WorkFlow;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using Models.Logging;
using ERPWeb.Helper;
using Models.Appraisal.Resources;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AttendancePointSetupController : BaseController
    {
        private readonly IAttendancePointSetupAppService _attendancePointSetupAppService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public AttendancePointSetupController(IAttendancePointSetupAppService attendancePointSetupAppService, IApiWorkFlowService apiWorkFlowService)
        {
            _attendancePointSetupAppService = attendancePointSetupAppService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        // GET: AttendancePointSetup
        [Audit]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization(10066))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        public ActionResult AttendancePointSetup_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid request is converted to a paging request so the service pages the data
            // itself, and its result is converted back into the grid's format.
            PagingResult<AttendancePointSetupModel> AttendancePointSetupresult = _attendancePointSetupAppService.GetAll(search, CurrentLanguage, ConvertDataSourceRequestToPagingRequest(request));

            return Json(ConvertPagingResultToDataSourceResult(AttendancePointSetupresult), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // The default of int? is null, so the edit permission is required whenever an id is
            // supplied and the create permission otherwise.
            if (!CommonHelper.CheckAuthorization(id != default? 10068 : 10067))
            {
                return View(UnAuthorized);
            }
            AttendancePointSetupModel model;
            if (id != null)
            {
                model = _attendancePointSetupAppService.GetById((int)id);
                // Missing fingerprint rows are matched by code: 1 fills the entry fields and 2
                // fills the exit fields; when a row is absent those fields keep their model
                // defaults.
                var MissingFingerprintEntry = model.AttendancePointMissingFingerprints.FirstOrDefault(p => p.MissingFingerprintCode == 1);
                if (MissingFingerprintEntry != null)
                {
                    model.PointMissingFingerEntry = MissingFingerprintEntry.Points;
                    model.ExemptionMissingFingerEntry = MissingFingerprintEntry.Exemption;
                }
                var MissingFingerprintExit = model.AttendancePointMissingFingerprints.FirstOrDefault(p => p.MissingFingerprintCode == 2);
                if (MissingFingerprintExit != null)
                {
                    model.PointMissingFingerExit = MissingFingerprintExit.Points;
                    model.ExemptionMissingFingerExit = MissingFingerprintExit.Exemption;
                }
                if (model.AttendancePointShortAndLate != null)
                {
                    // The combined short/late collection is split by TypeCode, with 2 going to the
                    // short list and 1 going to the late list.
                    model.AttendancePointShortList = model.AttendancePointShortAndLate.Where(p => p.TypeCode == 2).ToList();
                    model.AttendancePointLateList = model.AttendancePointShortAndLate.Where(p => p.TypeCode == 1).ToList();
                }
                // التحقق من الـ Penalties

                var existingPenaltyCodes = model.AttendancePointPenalties
                    .Select(x => x.PenaltyCode)
                    .ToList();

                // Penalty codes already configured are removed from the API list, leaving only the
                // types this setup lacks. For example, if the setup has codes 1 and 3 and the API
                // returns 1, 2, 3 and 4, rows for 2 and 4 are appended with zero points and zero
                // exemption.
                var response = await _apiWorkFlowService.GetPenalitiesList();

                var penalities = response.Response; 

                penalities.RemoveAll(x => existingPenaltyCodes.Contains((int)x.PenaltyCode));

                var missingAttendancePointPenalties = penalities
                    .Select(x => x.PenaltyCode).ToList()
                    .Select(code => new AttendancePointPenaltyModel()
                    {
                        PenaltyCode = (int)code,
                        Exemption = default,
                        Points = default,
                        AttendancePointPenaltyCode = default,
                        AttendancePointSetupCode = default
                    })
                   .ToList();

                model.AttendancePointPenalties.AddRange(missingAttendancePointPenalties);
            }
            else
            {
                // A new setup starts with one zero-valued penalty row for every penalty type from
                // the API.
                model = new AttendancePointSetupModel()
                {
                    AttendancePointPenalties = await GetPointPenalties()
                };
            }

            // Each drop-down list comes from its own workflow API call. The penalty list here is a
            // separate call from the one trimmed above, so it still holds every type.
            var vacationTypes = await _apiWorkFlowService.GetVacationTypesEffectInAppraisal();
            ViewBag.VacationTypes = vacationTypes.Response;

            var timePermissionsTypes = await _apiWorkFlowService.GetTimePermissionsTypeEffectInAppraisal();
            ViewBag.TimePermissionsTypes = timePermissionsTypes.Response;

            var penaltyTypes = await _apiWorkFlowService.GetPenalitiesList();
            ViewBag.PenaltyTypes = penaltyTypes.Response;

            // An AJAX request gets a partial view; a direct navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }


        [HttpPost]
        public ActionResult Save(AttendancePointSetupModel model)
        {
            if (!CommonHelper.CheckAuthorization(10070))
            {
                return View(UnAuthorized);
            }

            // Model binding errors are returned before the service-side duplicate checks run.
            if (!ModelState.IsValid) return Json(new { success = false, errorMessage = GetModelError() });
            try
            {
                string errorMesage = string.Empty;

                if(!ValidateSetup(model, ref errorMesage))
                {
                    return Json(new { success = false, errorMessage = errorMesage });
                }

                AttendancePointSetupModel oldEntity = null;
                // A null setup code means a new record, so there is nothing to snapshot.
                if (model.AttendancePointSetupCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _attendancePointSetupAppService.GetById((int)model.AttendancePointSetupCode);
                }

                // The creation and modification fields are filled with the same user and client
                // time, whether the record is new or existing.
                DateTime date = GetClientDateTime(DateTime.UtcNow);
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = date;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(date);

                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = date;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(date);

                // Only a positive return counts as success; any other value gives the generic save
                // failure message.
                int returnValue = _attendancePointSetupAppService.Save(model);
                bool success = returnValue > 0;

                errorMesage = !success ? ValidationMessageRes.SaveFailed : ValidationMessageRes.SaveSuccess;

                if (success && AppSettings.AuditingDataEnabled)
                {
                    // For a new record the key is read back from the model after Save, and
                    // GetValueOrDefault gives 0 if it is still unset.
                    AttendancePointSetupModel newEntity = _attendancePointSetupAppService.GetById(model.AttendancePointSetupCode.GetValueOrDefault());
                    LogDataSave(oldEntity, newEntity);
                }

                return Json(new { success, errorMessage = errorMesage });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Attendance Point Setup Error", false);
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// A save is logged as one record: an Insert holding only the new entity, or an Update
        /// holding both snapshots. Request data is captured on the request thread before the
        /// background thread starts.
        /// </summary>
        private void LogDataSave(AttendancePointSetupModel oldEntity, AttendancePointSetupModel newEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread(t =>
            {
                List<LoggingModel> loggingModels = new List<LoggingModel>();
                if (oldEntity == null)
                {
                    // Create
                    loggingModels.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Attendance Point Setup",
                        RemarksAr = "إعداد نقاط الحضور والانصراف",
                        AuditType = AuditTypes.Insert
                    });
                }
                else
                {
                    // Update
                    string remarks = "Updating Attendance Point Setup";
                    string remarksAr = "تعديل إعداد نقاط الحضور والانصراف";

                    loggingModels.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }

                LogAsync(request, userCode, SystemMenus.AttendanceRule, loggingModels, connectionString, loggingConnectionString);
            }) { IsBackground = true }.Start();
        }


        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization(10069))
            {
                return View(UnAuthorized);
            }

            try
            {
                bool success = false;
                string message;
                AttendancePointSetupModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The record is read before Remove because it can no longer be loaded
                    // afterwards.
                    oldEntity = _attendancePointSetupAppService.GetById((int)id);
                }

                // Return codes: a positive value means the setup was deleted, -1 means it is used
                // in an evaluation and was kept, and any other value gives the generic delete
                // failure.
                int result = _attendancePointSetupAppService.Remove(id);
                if (result > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else if (result == -1)
                {
                    message = AttendancePointSetupRes.AttendancePointSetupIsUsedInEvaluation;
                }
                else
                {
                    message = ValidationMessageRes.DeleteFailed;
                }

                // Audit records are written only for an actual deletion, so a blocked or failed
                // delete logs nothing.
                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { success, errorMessage = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Attendance Point Setup Error", false);
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// A delete is logged as a single Remove record that carries the snapshot taken before
        /// deletion.
        /// </summary>
        private void LogDataDelete(AttendancePointSetupModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread(t =>
            {
                string remarks = "Removing Attendance Point Setup";
                string remarksAr = "حذف  إعداد نقاط الحضور والانصراف";
                List<LoggingModel> loggingModels = new List<LoggingModel>();
                loggingModels.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Remove
                });

                LogAsync(request, userCode, SystemMenus.AttendanceRule, loggingModels, connectionString, loggingConnectionString);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The &amp;&amp; operator short-circuits, so the type check runs only when the minutes
        /// check returns 0. As a result, errorMessage holds the message from the first failing
        /// check. A non-zero result from either check fails validation.
        /// </summary>
        public bool ValidateSetup(AttendancePointSetupModel model, ref string errorMessage)
        {
            var checkMinuts = _attendancePointSetupAppService.CheckDuplicateMinuts(model, ref errorMessage);


            if (checkMinuts == 0 && _attendancePointSetupAppService.CheckDuplicateTyps(model, ref errorMessage) == 0)
            {
                return true;
            }
           
            return false;
        }

        /// <summary>
        /// Builds one penalty row per API penalty type, with zero points and zero exemption and the
        /// key fields left at their defaults; the new-setup form uses these rows.
        /// </summary>
        public async Task<List<AttendancePointPenaltyModel>> GetPointPenalties()
        {
            var penaltyTypes = await _apiWorkFlowService.GetPenalitiesList();

            return penaltyTypes.Response.Select(x => new AttendancePointPenaltyModel()
            {
                PenaltyCode = (int)x.PenaltyCode,
                Points = 0,
                Exemption = 0,
            }).ToList();
        }
    }
}
