/*
 * Serves the evaluation track screens: a Kendo grid read, a create or edit form, a details view, a
 * delete action and a client-cached list, all forwarding to the injected performance system API
 * service. The grid read turns the Kendo request into a paging request and turns the paged result
 * back into a grid result. The form and details actions load user types into ViewBag.UserType and
 * return a partial view for AJAX requests. Posts answer with a JSON pair of success flag and
 * message; service failures go through ResponseFailedMessage, and exceptions are logged and become
 * a general error.
 */
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.UI;



namespace ERPWeb.Areas.PMS.Controllers
{
    public class EvaluationTrackController : BaseController
    {

        /// <summary>
        /// Every action reaches the backend only through this service, which is supplied by the
        /// constructor.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;
        public EvaluationTrackController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #region Grid Events
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26068 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26068 })]

        public async Task<ActionResult> EvaluationTrack_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // The grid's paging request travels inside the search model, so the service receives
            // both the filters and the page in one call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null Response falls back to an empty paging result, so the grid gets an empty data
            // set instead of a null conversion.
            var result = (await _apiService.GetEvaluationTrack_Read(search)).Response
                ?? new DALTATOArchitectureBase.Paging.PagingResult<EvaluationTrackModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26069, 26070 })]
        public async Task<ActionResult> Save(int? id)
        {
            EvaluationTrackModel model;
            // With an id, the existing track is loaded for editing and a failed lookup returns
            // early. Without one, a blank model drives the create form.
            if (id.HasValue)
            {
                var response = await _apiService.GetEvaluationTrack(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new EvaluationTrackModel();
            }

            // User types are loaded for both new and existing tracks because the view reads them
            // from ViewBag.UserType.
            var UserTypes = await _apiService.GetTrackUserType();

            ViewBag.UserType = UserTypes.Response;


            // AJAX callers get only the partial view, and other requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26072, 26070 })]
        public async Task<ActionResult> Save(EvaluationTrackModel model)
        {
            // Invalid input returns false with the collected model errors before any service call
            // is made.
            if (ModelState.IsValid == false)
            {
                return Json(new KeyValuePair<bool, string>(false, GetModelError()));
            }

            try
            {
                // A non-null EvaluationTrackCode, not an id, is what selects edit over add.
                if (model.EvaluationTrackCode != null)
                {
                    var response = await _apiService.EditEvaluationTrack(model);
                    return response.IsSucceded ? Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiService.AddEvaluationTrack(model);
                    return response.IsSucceded ? Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage(response.Message, response.StatusCode);

                }
            }
            catch (Exception ex)
            {
                // An exception from either service call is logged here and then falls through to
                // the general-error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save  Evaluation Track Error");
            }
            return Json(new KeyValuePair<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26071 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                var response = await _apiService.RemoveEvaluationTrack(id);
                return response.IsSucceded ? Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                // As in Save, a thrown error is logged and answered with the general error message
                // rather than the service's own.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete   Evaluation Track Error");
            }
            return Json(new KeyValuePair<bool, string>(false, ValidationMessageRes.GeneralError));
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26070 })]
        public async Task<ActionResult> Details(int id)
        {
            var response = await _apiService.GetEvaluationTrackDetails(id);
            // A failed lookup stops here, before the user type list is fetched.
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage(response.Message, response.StatusCode);
            }
            var model = response.Response;
            var UserTypes = await _apiService.GetTrackUserType();
            ViewBag.UserType = UserTypes.Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// The browser caches this list for 60 seconds, so a newly saved track may not appear here
        /// until that time has passed.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetEvaluationTrackList()
        {
            var response = await _apiService.GetEvaluationTrackList();
            // A null Response becomes an empty list, so the client receives an empty JSON array.
            var TotalEvaluationTrack = response.Response ?? new List<EvaluationTrackModel>();
            return Json(TotalEvaluationTrack, JsonRequestBehavior.AllowGet);
        }


        #endregion

    }
}
