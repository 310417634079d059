/*
 * Runs the specialization lookup screen with an index view, a paged grid feed, an add/edit form,
 * save and delete endpoints, and a list that browsers may cache briefly. Apart from Index, each
 * action hands the work to the injected personal API service and converts its WebApiResponse into
 * a view, JSON with success and message fields, or a ResponseFailedMessage result. The GET Save
 * renders the form, prefilled with a new serial when no id is given, and the POST Save adds or
 * edits based on SpecializationCode.
 */
#region Cái
using System;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Personal;
using BLL.Base;
using Models.Base.Resources;
using System.Threading.Tasks;
using ERPWeb.Areas.Personal.IServices;
using DALTATO.Integration.Dto;
using Models.Base;
using Models.BasicData.Resources;
using Kendo.Mvc.UI;
using Models.Personal.BasicData.Educational;
#endregion

namespace ERPWeb.Areas.Personal.Controllers
{
    public class SpecializationController : BaseController
    {
	/// <summary>
	/// Supplied by the constructor and used by all actions except Index.
	/// </summary>
	private readonly IApiPersonalService _apiPersonlaService;

        public SpecializationController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Specialization_CanView })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> Specialization_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid's request is converted and attached to the search model, which is the
            // single argument the service receives.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = await _apiPersonlaService.Specialization_Read(searchModel);
            var paging = model.Response;
            // Null responses are normalised to an empty paging result before conversion.
            if (paging == null)
            {
                paging = new DALTATOArchitectureBase.Paging.PagingResult<SpecializationModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(paging), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Specialization_CanAdd
            , (int)SharedResource.Specialization_CanEdit
        })]
        public async Task<ActionResult> Save(int? id)
        {
            // For example, opening the form without an id yields a blank specialization carrying
            // the next serial, whereas id = 3 fetches specialization 3.
            if (id == null)
            {
                WebApiResponse<string> serialResoponse = await _apiPersonlaService.GetNextSerialSpecialization();

                return PartialView(new SpecializationModel() { Serial = serialResoponse.Response.ToString() });
            }

            var saveResponse = await _apiPersonlaService.GetSpecialization(id);
            // A failed fetch is reported through ResponseFailedMessage with the service's message
            // and status code.
            if (!saveResponse.IsSucceded)
                return ResponseFailedMessage<CommonRes>(saveResponse.Message, saveResponse.StatusCode);

            return PartialView(saveResponse.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Specialization_CanSave })]
        public async Task<ActionResult> Save(SpecializationModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime date = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<SpecializationModel> response;
                // SpecializationCode decides the operation: a set code means edit under that code,
                // and null means add.
                if (model.SpecializationCode != null)
                {
                    response = await _apiPersonlaService.EditSpecialization(model, model.SpecializationCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddSpecialization(model);
                }
                // The "priorityExist" case is answered with its common resource text, separately
                // from other failures.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                }
                // Success returns the standard save message; any other failure is reported through
                // ResponseFailedMessage.
                return response.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception inside the try is logged, and the general error JSON below is
                // returned instead.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application,"Save  Specialization Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.Specialization_CanDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var deleteResponse = await _apiPersonlaService.RemoveSpecialization(id);
                // A failed removal reports the service's message and status code through
                // ResponseFailedMessage with OrganizationCategoryRes.
                return deleteResponse.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<OrganizationCategoryRes>(deleteResponse.Message, deleteResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Delete Specialization  Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The response may be reused from the browser cache for 60 seconds, so recent changes can
        /// lag behind in this list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSpecialization()
        {
            var searchResponse = await _apiPersonlaService.GetSpecializationList();
            var model = searchResponse.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
