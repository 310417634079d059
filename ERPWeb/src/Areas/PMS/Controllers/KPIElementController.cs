/*
 * Manages KPI elements through the injected performance-system API service. It offers a paged grid
 * read, one Save action pair that covers both add and edit, delete, a details view, and
 * short-lived cached JSON lookup lists. Unlike a read that fetches a whole list, the grid read
 * sends the Kendo grid's paging to the API and gets back a single page, which is converted for the
 * grid. Save chooses between add and edit by whether the element code is set. Writes return JSON
 * with success and message, and exceptions are logged and answered with a general error.
 */
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.PMS.PerformanceSystem;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class KPIElementController : BaseController
    {
        #region Declares
        private readonly IApiPerformanceSystemService _apiService;
        #endregion

        #region Init
        public KPIElementController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #endregion

        #region Action
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26030 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Gets reads asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26030 })]
        public async Task<ActionResult> KPIElement_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // Paging is converted for the API and applied there, so only one page comes back. A
            // null Response becomes an empty PagingResult, which shows as an empty grid.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResponse = await _apiService.GetKPIElements_Read(search);
            var result = apiResponse.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<KPIElementModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves the asynchronous.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26031, 26032 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id opens a blank model for adding. Otherwise the element is fetched first,
            // and if the API reports failure, its message is returned instead of the form.
            KPIElementModel model;
            if (id != null)
            {
                var apiResponse = await _apiService.GetKPIElement(id);
                if (!apiResponse.IsSucceded)
                    return ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);

                model = apiResponse.Response;
            }
            else
            {
                model = new KPIElementModel();
            }
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        /// <summary>
        /// Saves the asynchronous.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26032, 26034 })]
        public async Task<ActionResult> Save(KPIElementModel model)
        {
            // Invalid input is answered with the model errors as JSON, and nothing reaches the
            // API.
            if (!ModelState.IsValid)
                return Json(new { success = false, errors = GetModelError() });

            try
            {
                // A set KPIElementCode means an existing element to edit. A null code means a new
                // one to add, which matches the blank model the GET Save builds. Both branches
                // return the same success JSON.
                if (model.KPIElementCode != null)
                {
                    var apiResponse = await _apiService.EditKPIElement(model);
                    if (!apiResponse.IsSucceded)
                        return ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var apiResponse = await _apiService.AddKPIElement(model);
                    if (!apiResponse.IsSucceded)
                        return ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.API, "Save  KPI Element Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Deletes the asynchronous.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26033 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // If the API reports failure, that failure goes through ResponseFailedMessage. If
                // an exception is thrown, it is logged and ends in the generic error below.
                var apiResponse = await _apiService.RemoveKPIElement(id);
                if (!apiResponse.IsSucceded)
                    return ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.API, "Delete   KPI Element Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Details the asynchronous.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26030 })]
        public async Task<ActionResult> Details(int id)
        {
            // Makes the same details call as GetKPIElementById but renders the result as a view
            // instead of JSON.
            var apiResponse = await _apiService.GetKPIElementDetails(id);
            var result = apiResponse.Response;
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(result) : View(result);
        }

        /// <summary>
        /// With OutputCache set to the client, the browser may reuse this response for 60 seconds.
        /// An element added or edited through Save can therefore stay missing here until that time
        /// passes. A null Response becomes an empty list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetKPIElementList()
        {
            var apiResponse = await _apiService.GetKPIElementList();
            var result = apiResponse.Response ?? new List<KPIElementModel>();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetKPICalculationMethodList()
        {
            // Uses the same 60-second client cache and empty-list fallback as GetKPIElementList.
            var apiResponse = await _apiService.GetKPICalculationMethodList();
            var result = apiResponse.Response ?? new List<KPICalculationMethodModel>();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetKPIElementById(int kPIElementCode)
        {
            // Returns the API's Response as it is, without the empty-list fallback the list
            // lookups use. The browser caches each code's URL separately for 60 seconds.
            var apiResponse = await _apiService.GetKPIElementDetails(kPIElementCode);
            return Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetKPIElementListByDepartmentCode(string departmentCode)
        {
            // Filtering by department code happens in the API. The empty-list fallback and
            // 60-second client cache are the same as in the other lookups.
            var apiResponse = await _apiService.GetKPIElementListByDepartmentCode(departmentCode);
            var result = apiResponse.Response ?? new List<KPIElementModel>();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
