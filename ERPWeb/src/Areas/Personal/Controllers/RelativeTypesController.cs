/*
 * Provides the relative type lookup screen with an index view, a paged grid source, an add/edit
 * form with a generated serial, save and delete endpoints, and a list cached in the browser. Apart
 * from Index, every action delegates to the injected personal API service and translates its
 * WebApiResponse into a view, a JSON reply with success and message fields, or a
 * ResponseFailedMessage result. The form from the GET Save is posted to the POST Save, which edits
 * when RelativeTypeCode is set and adds otherwise.
 */
#region Cái
using System;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Personal;
using BLL.Base;
using Models.Base.Resources;
using System.Threading.Tasks;

using ERPWeb.Areas.Personal.IServices;
using Kendo.Mvc.UI;
using Models.Base;
using Models.BasicData.Resources;
#endregion
namespace ERPWeb.Areas.Personal.Controllers
{


    public class RelativeTypesController : BaseController
    {
	     private readonly IApiPersonalService _apiPersonlaService;

        public RelativeTypesController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.RelativeTypes_CanView })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> RelativeTypes_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Converts the grid request into a paging request and stores it on the search model,
            // which then carries both the criteria and the page to the service.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = await _apiPersonlaService.RelativeTypes_Read(searchModel);
            var paging = model.Response;
            // If the service returns no paging result, an empty one is used instead, which keeps
            // the conversion below from receiving null.
            if (paging == null)
            {
                paging = new DALTATOArchitectureBase.Paging.PagingResult<RelativeTypesModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(paging), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.RelativeTypes_CanAdd
            , (int)SharedResource.RelativeTypes_CanEdit
        })]
        public async Task<ActionResult> Save(int? id)
        {
            if (id == null)
            {
                // Only a new relative type needs a serial; it is fetched here and set on the blank
                // model shown in the form.
                var serialResoponse = await _apiPersonlaService.GetRelativeTypeNextSerial();

                return PartialView(new RelativeTypesModel() { Serial = serialResoponse.Response.ToString() });
            }

            var saveResponse = await _apiPersonlaService.GetRelativeTypes(id);
            // An unsuccessful load returns the service's message and status code through
            // ResponseFailedMessage rather than a form.
            if (!saveResponse.IsSucceded)
                return ResponseFailedMessage<CommonRes>(saveResponse.Message, saveResponse.StatusCode);

            return PartialView(saveResponse.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.RelativeTypes_CanSave })]
        public async Task<ActionResult> Save(RelativeTypesModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime date = GetClientDateTime(DateTime.UtcNow);

                // Whichever of edit or add the code selects is started, then awaited once; for
                // example, a posted RelativeTypeCode edits that record, while a null one creates a
                // new record.
                var saveResponse = await (model.RelativeTypeCode != null ?
					 _apiPersonlaService.EditRelativeType(model, model.RelativeTypeCode)
					 : _apiPersonlaService.AddRelativeType(model));
                // A "priorityExist" failure gets its message from the common resources and skips
                // the generic failure branch.
                if (!saveResponse.IsSucceded && saveResponse.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(saveResponse.Message) }, JsonRequestBehavior.AllowGet);
                }
                return saveResponse.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<CommonRes>(saveResponse.Message, saveResponse.StatusCode);
            }
            catch (Exception ex)
            {
                // Logged exceptions do not propagate; the method falls through to the general
                // error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application,"Save  Relative Types Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.RelativeTypes_CanDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var deleteResponse = await _apiPersonlaService.RemoveRelativeType(id);
                // On failure, the service's message and status code go to ResponseFailedMessage
                // with OrganizationCategoryRes as the resource type.
                return deleteResponse.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<OrganizationCategoryRes>(deleteResponse.Message, deleteResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Delete Relative Types  Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Client-side caching for 60 seconds means edits or deletions can take up to a minute to
        /// show in this list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRelativeTypes()
        {
            var searchResponse = await _apiPersonlaService.GetRelativeTypesList();
            var model = searchResponse.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        
        #endregion
    }
}
