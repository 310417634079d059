/*
 * Runs the penalties list screen. Index returns the page, PenaltiesList_Read pages the grid, the
 * Save overloads open and submit the form, and Delete removes an entry. Two client-cached actions
 * return the full list, one plain and one with descriptions. Every action calls the injected
 * IApiPersonalService. A new form is pre-filled with the next serial fetched from the service, and
 * on submit a null PenaltyCode selects add while any other value selects edit.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Base.SignalR;
using Models.Personal;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class PenaltiesListController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action.
        /// </summary>
        private readonly IApiPersonalService _apiPersonalService;


        public PenaltiesListController(IApiPersonalService apiPersonalService)
        {
            _apiPersonalService = apiPersonalService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4037 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The search model is the fully qualified Models.Base.QuickSearchModel; its PagingRequest
        /// is filled from the Kendo request before the service call.
        /// </summary>
        public async Task<ActionResult> PenaltiesList_Read([DataSourceRequest] DataSourceRequest request, Models.Base.QuickSearchModel searchModel)
        {

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<PenaltiesListModel> result = (await _apiPersonalService.GetPenaltiesList_Read(searchModel)).Response;

            // This is Required if return Json is Empty
            if (result == null)
                result = new PagingResult<PenaltiesListModel>();

            // A null service result has already been replaced by an empty PagingResult, so the
            // grid always receives a DataSourceResult.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4038, 4039 })]
        public async Task<ActionResult> Save(int? id)
        {

            // For a new entry the service supplies the next serial number, which is placed on a
            // blank model for the form to show.
            if (id == null)
            {
                WebApiResponse<string> serialResponse = await _apiPersonalService.GetPenaltiesListNextSerial();

                // Only PenaltiesListSerial is set; every other field keeps its default.
                var objModel = new PenaltiesListModel()
                {
                    PenaltiesListSerial = serialResponse.Response
                };

                return PartialView(objModel);
            }
            WebApiResponse<PenaltiesListModel> response = await _apiPersonalService.GetPenaltiesList(id);
            // A failed lookup returns an error with CommonRes text in place of the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4041 })]
        public async Task<ActionResult> Save(PenaltiesListModel model)
        {
            // Invalid input never reaches the service; the binding errors return as JSON with
            // Success false.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, descr = GetModelError() });
            }
            try
            {

                // save
                if (model.PenaltyCode == null)
                {
                    // A null PenaltyCode marks a new entry, which is added; the response's
                    // IsSucceded picks the success JSON or the failure response.
                    WebApiResponse<PenaltiesListModel> response = await _apiPersonalService.AddPenaltiesList(model);
                    return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);

                }
                else
                {
                    // Otherwise the entry named by PenaltyCode is edited, and the result is
                    // reported in the same shape as an add.
                    WebApiResponse<PenaltiesListModel> response = await _apiPersonalService.EditPenaltiesList(model, model.PenaltyCode);
                    return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);

                }

            }
            catch (Exception ex)
            {
                // The exception is logged under CENTRAL, and the client receives only the general
                // error.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Save Penalties List Error", false);

                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });

            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4040 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response = await _apiPersonalService.RemovePenaltiesList(id);
                // Delete answers with the same Success/descr JSON as Save, or with
                // ResponseFailedMessage using the service's message and status code.
                return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Delete Penalties List Error", false);

                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// The browser may reuse this list for 60 seconds, so a recent add, edit or delete can be
        /// missing from it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPenaltiesListList()
        {
            WebApiResponse<IList<PenaltiesListModel>> response = await _apiPersonalService.GetPenaltiesListList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Uses the same 60-second client cache, but returns the list in the model shape that
        /// carries descriptions.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPenaltiesListWithDescription()
        {
            WebApiResponse<IList<PenaltiesListWithDescriptionModel>> response = await _apiPersonalService.GetPenaltiesListWithDescription();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
