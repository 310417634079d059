/*
 * Backs the medical type lookup screen with an index view, a paged grid feed, an add/edit form,
 * save and delete endpoints and a short-cached list. Apart from Index, each action calls the
 * injected personal API service and maps its WebApiResponse to a view, to JSON carrying success
 * and message, or to a ResponseFailedMessage result. The GET Save supplies the form, which posts
 * back to the POST Save, where MedicalTypeCode decides between edit and add.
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

    public class MedicalTypeController : BaseController
    {
	private readonly IApiPersonalService _apiPersonlaService;

        public MedicalTypeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.MedicalType_CanView })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> MedicalType_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Paging data from the grid request is copied onto the quick-search model, so the
            // service receives both the search criteria and the page to return.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = await _apiPersonlaService.MedicalType_Read(searchModel);
            var paging = model.Response;
            // An absent result is swapped for an empty paging result, so the conversion below
            // never receives null.
            if (paging == null)
            {
                paging = new DALTATOArchitectureBase.Paging.PagingResult<MedicalTypeModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(paging), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.MedicalType_CanAdd
            , (int)SharedResource.MedicalType_CanEdit
        })]
        public async Task<ActionResult> Save(int? id)
        {
            // A new medical type starts from a blank model with no serial requested, unlike an
            // existing one, which is loaded by id.
            if (id == null)
            {
                return PartialView(new MedicalTypeModel());
            }

            var saveResponse = await _apiPersonlaService.GetMedicalType(id);
            if (!saveResponse.IsSucceded)
                return ResponseFailedMessage<CommonRes>(saveResponse.Message, saveResponse.StatusCode);

            return PartialView(saveResponse.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.MedicalType_CanSave })]
        public async Task<ActionResult> Save(MedicalTypeModel model)
        {
            try
            {
                // Invalid input is rejected here with the model errors, before any service call.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime date = GetClientDateTime(DateTime.UtcNow);

                // The ternary picks which task to start, edit when MedicalTypeCode is set and add
                // when it is null, and the single await waits for that one.
                var saveResponse = await (model.MedicalTypeCode != null ?
					 _apiPersonlaService.EditMedicalType(model, model.MedicalTypeCode)
					 : _apiPersonlaService.AddMedicalType(model));
                // A "priorityExist" message is turned into its common resource text and returned
                // as a failure before the general check.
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
                // Failures thrown inside the try are logged, and the method then returns the
                // general error message below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application,"Save MedicalType  Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SharedResource.MedicalType_CanDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var deleteResponse = await _apiPersonlaService.RemoveMedicalType(id);
                // A failed delete reports the service's message and status code through
                // ResponseFailedMessage, typed with OrganizationCategoryRes.
                return deleteResponse.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<OrganizationCategoryRes>(deleteResponse.Message, deleteResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Delete MedicalType   Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Cached on the client for 60 seconds, so changes made by Save or Delete may not appear in
        /// this list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMedicalTypes()
        {
            var searchResponse = await _apiPersonlaService.GetMedicalTypeList();
            var model = searchResponse.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
