/*
 * Runs the admin screens for promotion reasons. The grid, the form and the save and delete posts
 * all call the injected personal API service. Grid reads wrap the service page in a Kendo data
 * source result, with an empty page when the service returns none. Save (GET) opens an empty model
 * for a new reason or fetches the existing one by id. Save (POST) picks edit or add by
 * PromotionReasonCode and returns JSON with success and message fields. Exceptions are logged and
 * answered with a general error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;

namespace ERPWeb.Areas.Personal.Controllers
{
    #region PromotionReason

    public class PromotionReasonController : BaseController
    {
        /// <summary>
        /// Stored once by the constructor; every action that needs data calls this service.
        /// </summary>
        readonly IApiPersonalService _apiPersonlaService;
        public PromotionReasonController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        #region Config

        /// <summary>
        /// Audited and gated by the PromotionReason privilege; returns the default view with no
        /// model.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.PromotionReason })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion
        #region PromotionReason_Read

        /// <summary>
        /// Stores the converted grid paging request in the search model, so paging and search text
        /// reach the service in one call.
        /// </summary>
        public async Task<ActionResult> PromotionReason_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiPersonlaService.PromotionReason_Read(searchModel);

            var result = apiResult.Response;

            // A null result is replaced by an empty page, so the grid never receives null.
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<PromotionReasonModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.PromotionReason_Edit, (int)Privileges.PromotionReason_New })]
        public async Task<ActionResult> Save(int? id)
        {
            // A missing id means a new reason, so an empty model is rendered without any service
            // call.
            if (id == null)
            {
                return PartialView(new PromotionReasonModel());
            }
            var apiResult = await _apiPersonlaService.GetPromotionReason(id);
            // A failed fetch returns the service's message and status code instead of the form.
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

            return PartialView(apiResult.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.PromotionReason_Edit, (int)Privileges.PromotionReason_New })]
        public async Task<ActionResult> Save(PromotionReasonModel model)
        {
            try
            {
                // Model errors are returned before the service is called, so an invalid post
                // changes nothing.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime? clientDateTime = GetClientDateTime(DateTime.UtcNow);

                DALTATO.Integration.Dto.WebApiResponse<PromotionReasonModel> apiResult;
                // PromotionReasonCode decides the call: a code of 4 calls
                // EditPromotionReason(model, 4), and a null code calls AddPromotionReason(model).
                if (model.PromotionReasonCode != null)
                {
                    apiResult = await _apiPersonlaService.EditPromotionReason(model, model.PromotionReasonCode);
                }
                else
                {
                    apiResult = await _apiPersonlaService.AddPromotionReason(model);
                }
                // The "priorityExist" failure is handled before the general failure check, and its
                // text comes from CommonRes resources.
                if (!apiResult.IsSucceded && apiResult.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(apiResult.Message) }, JsonRequestBehavior.AllowGet);
                }
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // Logs the exception as an error; the general-error JSON below follows, and it is
                // reached only this way because each try path returns.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Save Promotion Reason  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion
        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.PromotionReason_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes straight to the service; a failure is reported with
                // OrganizationCategoryRes resources and the service's status code.
                var apiResult = await _apiPersonlaService.RemovePromotionReason(id);
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<OrganizationCategoryRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Delete Promotion Reason   Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        #endregion

        /// <summary>
        /// Browser-cached for 60 seconds, so a reason saved or deleted in that time may not appear
        /// in this list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPromotionReason()
        {
            // Returns the service's full list of reasons as JSON, with no paging.
            var apiResult = await _apiPersonlaService.GetPromotionReasonList();
            IList<PromotionReasonModel> lst = apiResult.Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

    }
    #endregion





}
