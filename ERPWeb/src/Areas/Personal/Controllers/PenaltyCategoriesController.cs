/*
 * Runs the penalty categories screen. Index returns the page, PenaltyCategories_Read pages the
 * grid, the Save overloads open and submit the form, Delete removes a category, and
 * GetPenaltyCategoriess returns the full list. Every action works through the injected
 * IApiPersonalService. A new form gets the next serial from the service. A null
 * PenaltyCategoryCode on submit means add, and any other value means edit.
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
    public class PenaltyCategoriesController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and used by every action.
        /// </summary>
        private readonly IApiPersonalService _apiPersonalService;


        public PenaltyCategoriesController(IApiPersonalService apiPersonalService)
        {
            _apiPersonalService = apiPersonalService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4031 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> PenaltyCategories_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {

            // Kendo's grid request becomes the service's PagingRequest, stored on the search
            // model.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<PenaltyCategoriesModel> result = (await _apiPersonalService.PenaltyCategories_Read(searchModel)).Response;

            // This is Required if return Json is Empty
            if (result == null)
                result = new PagingResult<PenaltyCategoriesModel>();

            // A null result has been swapped for an empty PagingResult, so the grid always gets
            // the DataSourceResult layout.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4033, 4032 })]
        public async Task<ActionResult> Save(int? id)
        {



            // No id opens a new category; the service is first asked for the next serial to show
            // on the blank form.
            if (id == null)
            {

                WebApiResponse<string> serialResponse = await _apiPersonalService.GetPenaltyCategoriesNextSerial();

                // Only PenaltyCategoriesSerial is filled in; the rest of the model stays at its
                // defaults.
                var objModel = new PenaltyCategoriesModel()
                {
                    PenaltyCategoriesSerial = serialResponse.Response
                };

                return PartialView(objModel);
            }
            WebApiResponse<PenaltyCategoriesModel> response = await _apiPersonalService.GetPenaltyCategories(id);
            // A failed lookup returns an error using CommonRes text instead of the edit form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            return PartialView(response.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4035 })]
        public async Task<ActionResult> Save(PenaltyCategoriesModel model)
        {
            // A model that fails validation is answered with its binding errors and Success false,
            // without calling the service.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, descr = GetModelError() });
            }
            try
            {
                // save
                if (model.PenaltyCategoryCode == null)
                {
                    // A null PenaltyCategoryCode means the category is new, so it is added.
                    WebApiResponse<PenaltyCategoriesModel> response = await _apiPersonalService.AddPenaltyCategories(model);
                    return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);

                }
                else
                {
                    // A non-null code names the category to edit; both paths reply in the same
                    // success or failure shape.
                    WebApiResponse<PenaltyCategoriesModel> response = await _apiPersonalService.EditPenaltyCategories(model, model.PenaltyCategoryCode);
                    return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);

                }
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Save PenaltyCategories Error", false);
                // The exception is logged under CENTRAL, and only the general error text goes
                // back.
                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });

            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4034 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response = await _apiPersonalService.RemovePenaltyCategories(id);
                // The delete result uses the same Success/descr JSON or failure response as Save.
                return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Delete Penalty Categories Error", false);

                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Unlike the list actions in the neighbouring controllers, this one has no OutputCache
        /// attribute, so each call reaches the service.
        /// </summary>
        public async Task<JsonResult> GetPenaltyCategoriess()
        {
            WebApiResponse<IList<PenaltyCategoriesModel>> response = await _apiPersonalService.GetPenaltyCategoriesList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
