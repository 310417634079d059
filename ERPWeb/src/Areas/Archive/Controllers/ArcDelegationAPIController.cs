/*
 * Lets users list, create, edit and delete delegations in the archive module through the general
 * archive service, and checks whether one user is another's delegator. Save loads or creates a
 * record, then adds or edits it. The GET fills a new delegation with the current user and a
 * one-day period, and the POST adds it when DelegationId is null or edits it otherwise. Replies
 * are JSON with a success flag and message, and forms are rendered as partial views for AJAX
 * requests and as full views otherwise.
 */
using BLL.Base;
    using ERPWeb.Areas.Archive.Controllers;
    using ERPWeb.Controllers;
    using ERPWeb.Helper;
    using Kendo.Mvc.UI;
    using Models.Archive;
    using Models.Base;
    using Models.Base.Resources;
    using Models.WorkFlow;
    using System;
    using System.Threading.Tasks;
    using System.Web.Mvc;

    namespace ERPWeb.Areas.Archive.Controllers
    {
        public class ArcDelegationAPIController : BaseController
        {
            /// <summary>
            /// This controller depends on IApiArchiveService, not the company archive service
            /// interface.
            /// </summary>
            private readonly IApiArchiveService _apiService;

            public ArcDelegationAPIController(IApiArchiveService apiPMSService)
            {
                _apiService = apiPMSService;
            }

            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9033 })]
            [Audit]
            public ActionResult Index()
            {
                return View();
            }
            public async Task<ActionResult> ArcDelegation_Read([DataSourceRequest] DataSourceRequest request, ArcDelegationSearch search)
            {
                // The Kendo grid request is converted to the service's paging form before the
                // call, and a missing Response becomes an empty page below.
                search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
                var resultAll = await _apiService.ArcDelegation_Read(search);
                var result = resultAll.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ArcDelegationGridModel>();
                return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
            }

            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9034, 9035 })]
            public async Task<ActionResult> Save(int? id)
            {
                ArcDelegationOutModel model;
                if (id.HasValue)
                {
                    var result = await _apiService.GetArcDelegation(id);
                    // A failed load returns the service's message and status code instead of the
                    // form.
                    if (!result.IsSucceded)
                    {
                        return ResponseFailedMessage(result.Message, result.StatusCode);
                    }

                    model = result.Response;
                }
                else
                {
                    model = new ArcDelegationOutModel();
		    // A new delegation defaults to the signed-in user as its UserCode.
		    model.UserCode = CurrentUser.UserCode;
                    // The period runs from midnight today to midnight tomorrow, so a form opened
                    // at 15:30 shows 00:00 today to 00:00 the next day.
                    model.FromDate = DateTime.Now.Date;
                    model.ToDate = DateTime.Now.Date.AddDays(1);
                }

                if (Request.IsAjaxRequest())
                {
                    return PartialView(model);
                }
                return View(model);

            }

            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9034, 9037 })]

            [HttpPost]
            public async Task<ActionResult> Save(ArcDelegationOutModel model)
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
               }

                try
                {
                    // A null DelegationId marks a record not yet saved, so it goes to
                    // AddArcDelegation; any value goes to EditArcDelegation.
                    if (model.DelegationId != null)
                    {
                        var result = await _apiService.EditArcDelegation(model);
                        return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
		    }
                    else
                    {
                        var result = await _apiService.AddArcDelegation(model);
                        return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
 		    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save ArcDelegation Error");
                }
	   	// Reached only after a logged exception, this sends the general error message.
	   	return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9036 })]

            [HttpPost]
            public async Task<ActionResult> Delete(int id)
            {
                try
                {
                    var result = await _apiService.RemoveArcDelegation(id);
                    // Success reports DeleteSuccess; otherwise the service's own failure reply is
                    // relayed.
                    return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  ArcDelegation Error");
                }
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            public async Task<ActionResult> checkIsDelegator(int userCode, int delegatorUserCode)
            {
                // The service's boolean Response is read directly, without checking IsSucceded.
                var resultAll = await _apiService.CheckIsDelegator(userCode, delegatorUserCode);
                bool delegator = resultAll.Response;
                // The flag is wrapped in AjaxModel<bool> and allowed over GET, so the client gets
                // the answer in the standard AJAX envelope.
                return Json(new AjaxModel<bool>(delegator), JsonRequestBehavior.AllowGet);
            }
        }
    }
