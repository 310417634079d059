/*
 * Manages attendance point setup records through API services instead of local repositories. Index
 * shows the page, the grid read and save and delete go through the appraisal API, and the edit
 * form also gets vacation, time-permission and penalty lists from the workflow API. New records,
 * and existing ones whose load fails, start with one penalty row for each penalty type, with zero
 * points and no exemption. API responses are turned into JSON by base-class helpers.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using System.Web.Mvc;
using System.Collections.Generic;
using ERPWeb.Helper;
using System.Linq;
using System;
using Models.Base.Resources;
using BLL.Base;
using ERPWeb.Areas.Appraisal.IServices;
using Models.WorkFlow;
using System.Threading.Tasks;
using ERPWeb.Areas.WorkFlow;
using Models.WorkFlow.Resources;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AttendancePointSetupApiController : BaseController
    {
        #region Properties
        /// <summary>
        /// Serves the search, load, add, edit and remove calls for point setups.
        /// </summary>
        private readonly IApiAppraisalService _apiAppraisalService;
        /// <summary>
        /// Supplies the lookup lists for the form and the penalty types used to seed new setups.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        #endregion

        #region Constructors
        public AttendancePointSetupApiController(IApiAppraisalService apiAppraisalService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiAppraisalService = apiAppraisalService;
            _apiWorkFlowService = apiWorkFlowService;
        }
        #endregion

        #region Actions

        #region Views
        // GET: Appraisal/AttendancePointSetupApi
        [Audit]
        public ActionResult Index()
        {
            // Authorization here goes through CommonHelper.CheckAuthorization; without the view
            // privilege the UnAuthorized view is shown.
            if (!CommonHelper.CheckAuthorization((int)AppraisalPrivileges.ViewAttendancePointSetup)) return View(UnAuthorized);
            return View();
        }
        #endregion

        #region Kendo Methods
        public async Task<ActionResult> AttendancePointSetup_Read([DataSourceRequest] DataSourceRequest request,
           QuickSearchModel search)
        {
            // The converted Kendo paging is attached to the search model, so the API pages the
            // result.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiAppraisalService.GetAttendancePointSetupSearch(search);
            return GetJsonResultFromResponsePagingResult(result);
        }
        #endregion

        #region CRUD Operations
        public async Task<ActionResult> Save(int? id)
        {
            // An id means the Edit privilege; no id means Add.
            var authorizationId = id.HasValue ? (int)AppraisalPrivileges.EditAttendancePointSetup : (int)AppraisalPrivileges.AddAttendancePointSetup;
            if (!CommonHelper.CheckAuthorization(authorizationId)) return View(UnAuthorized);
            AttendancePointSetupModel model = new AttendancePointSetupModel();
            if (id.HasValue)
            {
                var responsePointSetup = await _apiAppraisalService.GetAttendancePointSetup(id.Value);

                // If the load does not succeed, the form opens blank with default penalty rows
                // instead of showing an error.
                if (responsePointSetup.IsSucceded)
                {
                    model = responsePointSetup.Response;
                }
                else
                {
                    model = new AttendancePointSetupModel
                    {
                        AttendancePointPenalties = await GetPointPenalties()
                    };
                }
            }
            else
            {
                model = new AttendancePointSetupModel
                {
                    AttendancePointPenalties = await GetPointPenalties()
                };
            }
            // Each lookup call's Response is put in ViewBag for the form's lists.
            var vacationTypesResponse = await _apiWorkFlowService.GetVacationTypesEffectInAppraisal();
            ViewBag.VacationTypes = vacationTypesResponse.Response;

            var vacationTimeTypesResponse = await _apiWorkFlowService.GetTimePermissionsTypeEffectInAppraisal();
            ViewBag.TimePermissionsTypes = vacationTimeTypesResponse.Response;

            var penaltyTypesResponse = await _apiWorkFlowService.GetPenalitiesList();
            ViewBag.PenaltyTypes = penaltyTypesResponse.Response;

            // Ajax callers get the form without the layout.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public async Task<ActionResult> Save(AttendancePointSetupModel model)
        {
            // Posting needs the separate Save privilege for both adds and edits.
            if (!CommonHelper.CheckAuthorization((int)AppraisalPrivileges.SaveAttendancePointSetup)) return View(UnAuthorized);
            if (!ModelState.IsValid)
                return Json(new { IsSucceeded = false, Message = GetModelError() });
            try
            {
                // A posted code means edit, and the code is passed alongside the model; no code
                // means add.
                if (model.AttendancePointSetupCode.HasValue)
                {
                    var resultEdit = await _apiAppraisalService.EditAttendancePointSetup(model, model.AttendancePointSetupCode);
                    return GetJsonResultFromResponse(resultEdit);
                }
                else
                {
                    var resultAdd = await _apiAppraisalService.AddAttendancePointSetup(model);

                    return GetJsonResultFromResponse(resultAdd);
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged, and the action falls through to the general error
                // response.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Save Attendance Point Setup Error", false);
            }

            return Json(new { IsSucceeded = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)AppraisalPrivileges.DeleteAttendancePointSetup)) return View(UnAuthorized);
            try
            {
                // The API's remove result is converted directly to the JSON response.
                return GetJsonResultFromResponse(await _apiAppraisalService.RemoveAttendancePointSetup(id), true);
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Delete Attendance Point Setup Error", false);
            }
            return Json(new { IsSucceeded = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Builds one default penalty row for each penalty type from the workflow API, with 0
        /// points and no exemption; for example, 3 penalty types give 3 rows.
        /// </summary>
        public async Task<List<AttendancePointPenaltyModel>> GetPointPenalties()
        {
            List<AttendancePointPenaltyModel> penalties = (await _apiWorkFlowService.GetPenalitiesList()).Response
                .Select(x => new AttendancePointPenaltyModel
                {
                    PenaltyCode = (int)x.PenaltyCode,
                    Points = 0,
                    Exemption = (int)AbsenceExemptions.None
                }).ToList();

            return penalties;
        }
        #endregion

        #endregion
    }
}
