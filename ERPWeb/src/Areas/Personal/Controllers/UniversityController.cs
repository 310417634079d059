/*
 * Drives the university lookup screen with an index view, a paged grid source, an add/edit form,
 * save and delete endpoints, and a list cached client-side. Apart from Index, actions are thin
 * wrappers that call the injected personal API service and shape its WebApiResponse into a view, a
 * JSON object with success and message, or a ResponseFailedMessage result. A new record's form
 * gets its serial from the service in the GET Save, and the POST Save then edits when
 * UniversityCode is set and adds when it is null.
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
    public class UniversityController : BaseController
    {
	   /// <summary>
	   /// Assigned once in the constructor; all university data is reached through it.
	   /// </summary>
	   private readonly IApiPersonalService _apiPersonlaService;

        public UniversityController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.University_CanView })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> University_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Paging from the grid request is converted and set on the search model before the
            // model is sent to the service.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = await _apiPersonlaService.University_Read(searchModel);
            var paging = model.Response;
            // When the service returns no paging result, an empty one is substituted so the
            // conversion never sees null.
            if (paging == null)
            {
                paging = new DALTATOArchitectureBase.Paging.PagingResult<UniversityModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(paging), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.University_CanAdd
            , (int)SharedResource.University_CanEdit
        })]
        public async Task<ActionResult> Save(int? id)
        {
            // A missing id opens a new university form with the next serial filled in; an id loads
            // that record for editing.
            if (id == null)
            {
                WebApiResponse<string> serialResoponse = await _apiPersonlaService.GetNextSerialUniversity();

                return PartialView(new UniversityModel() { Serial = serialResoponse.Response.ToString() });
            }

            var saveResponse = await _apiPersonlaService.GetUniversity(id);
            // If the university cannot be loaded, the reply comes from ResponseFailedMessage with
            // the service's message and status code.
            if (!saveResponse.IsSucceded)
                return ResponseFailedMessage<CommonRes>(saveResponse.Message, saveResponse.StatusCode);

            return PartialView(saveResponse.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.University_CanSave })]
        public async Task<ActionResult> Save(UniversityModel model)
        {
            try
            {
                // Model validation failures are returned as JSON errors without reaching the
                // service.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime date = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<UniversityModel> response;
                // The record is edited when UniversityCode holds a value, using it as the key, and
                // added when the code is null.
                if (model.UniversityCode != null)
                {
                    response = await _apiPersonlaService.EditUniversity(model, model.UniversityCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddUniversity(model);
                }
                // A "priorityExist" failure returns its common resource message, ahead of the
                // general success or failure reply.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                }
                return response.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the method ends with the general error
                // reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application,"Save  University Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.University_CanDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var deleteResponse = await _apiPersonlaService.RemoveUniversity(id);
                // Failure text and status code from the service go to ResponseFailedMessage with
                // OrganizationCategoryRes as the resource type.
                return deleteResponse.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<OrganizationCategoryRes>(deleteResponse.Message, deleteResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Delete University  Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Browsers may reuse this list for 60 seconds, so universities saved or deleted meanwhile
        /// may not be reflected yet.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetUniversity()
        {
            var searchResponse = await _apiPersonlaService.GetUniversityList();
            var model = searchResponse.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
