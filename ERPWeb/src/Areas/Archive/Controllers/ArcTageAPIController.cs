/*
 * Maintains archive tags through the general archive service: a paged grid driven by a
 * quick-search model, a shared create/edit form, deletion, and a client-cached list for pickers.
 * The form GET loads a tag by id or starts with an empty model. POSTs choose add or edit by
 * TageCode and reply with JSON. Service failures pass on the service's message and status code.
 * Exceptions are logged and answered with a general error message.
 */
using BLL.Base;
    using ERPWeb.Areas.Archive.Controllers;
    using ERPWeb.Controllers;
    using ERPWeb.Helper;
    using Kendo.Mvc.UI;
    using Models.Archive;
    using Models.Base;
    using Models.Base.Resources;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;

    namespace ERPWeb.Areas.Archive.Controllers
    {
        public class ArcTageAPIController : BaseController
        {
            private readonly IApiArchiveService _apiService;

            public ArcTageAPIController(IApiArchiveService apiPMSService)
            {
                _apiService = apiPMSService;
            }

            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9039 })]
            [Audit]
            public ActionResult Index()
            {
                return View();
            }
            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9039 })]
            public async Task<ActionResult> ArcTage_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
            {
                // The grid's Kendo request is converted to the service paging request and stored
                // on the quick-search model before the read.
                search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
                var resultAll = await _apiService.ArcTage_Read(search);
                // An empty paging result stands in for a null Response, so the grid always
                // receives a result object.
                var result = resultAll.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ArcTageGridModel>();
                return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
            }

            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9040, 9041 })]
            public async Task<ActionResult> Save(int? id)
            {
                ArcTageOutModel model;
                // An id loads the existing tag and stops with the service's error if that fails;
                // no id gives a blank model with no defaults.
                if (id.HasValue)
                {
                    var result = await _apiService.GetArcTage(id);
                    if (!result.IsSucceded)
                    {
                        return ResponseFailedMessage(result.Message, result.StatusCode);
                    }

                    model = result.Response;
                }
                else
                {
                    model = new ArcTageOutModel();
                }

                // AJAX callers get only the partial form, while direct navigation gets the full
                // page.
                if (Request.IsAjaxRequest())
                {
                    return PartialView(model);
                }
                return View(model);

            }
            [HttpPost]
            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9043, 9040 })]
            public async Task<ActionResult> Save(ArcTageOutModel model)
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                try
                {
                    // A null TageCode means the tag has no code yet, so it is added; any value
                    // edits the existing tag.
                    if (model.TageCode != null)
                    {
                        var result = await _apiService.EditArcTage(model);
                        return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                    }
                    else
                    {
                        var result = await _apiService.AddArcTage(model);
                        return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged, and the method continues to the general error
                    // reply.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save ArcTage Error");
                }
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            [HttpPost]
            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9042 })]
            public async Task<ActionResult> Delete(int id)
            {
                try
                {
                    var result = await _apiService.RemoveArcTage(id);
                    // Success reports DeleteSuccess; a failed removal relays the service's message
                    // and status code.
                    return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  ArcTage Error");
                }
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            /// <summary>
            /// The browser may reuse this list for 60 seconds, so tags changed within that time may
            /// not show immediately.
            /// </summary>
            [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
            public async Task<ActionResult> GetArcTage()
            {
                var result = await _apiService.GetArcTageList();
                // A null Response is sent as an empty JSON array.
                var model = result.Response ?? new List<ArcTageListDto>();
                return Json(model, JsonRequestBehavior.AllowGet);
            }
        }
    }
