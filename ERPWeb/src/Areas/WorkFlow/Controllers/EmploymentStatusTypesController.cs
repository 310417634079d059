/*
 * Serves the employment status type maintenance screen, which has a Kendo grid read, an add/edit
 * popup, save and delete posts, and a cached full list. Every data operation goes to the injected
 * workflow API service. The controller only converts between Kendo grid requests and the service's
 * paging types, then wraps the results as JSON with isSuccess and message fields. The GET Save
 * builds the popup model that the POST Save later submits, and the code field on that model
 * decides whether an add or an edit is sent.
 */
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using System.Threading.Tasks;
using System.Web.Mvc;
using System;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class EmploymentStatusTypesController : WorkFlowBaseController
    {
        #region Constructor
        /// <summary>
        /// Workflow API service supplied by the constructor and used by every action except Index.
        /// </summary>
        private readonly IApiWorkFlowService _apiService;

        public EmploymentStatusTypesController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }
        #endregion
        #region Action Methods

        //Main Screen 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15620 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        //Read Data For Kendo Grid
        public async Task<ActionResult> EmploymentStatusTypes_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid's paging, sorting and filter state is copied into the search model so the
            // service does the paging, and the paged result is converted back into the grid's
            // result shape.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiService.GetEmploymentStatusTypesSearch(searchModel)).Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

        }
        //Load Save And Edit Popup
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15624, 15621 })]
        public async Task<ActionResult> Save(int? id)
        {

            // A null id means a new record, so an empty model is shown without calling the
            // service.
            if (id == null)
            {
                var model = new EmploymentStatusTypesSaveModel();
                return PartialView(model);
            }
            else
            {
                // A failed lookup returns the service's message and status code instead of the
                // popup.
                var response = await _apiService.GetEmploymentStatusTypesById(id.Value);
                return response.IsSucceded ? (ActionResult)PartialView(response.Response) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
        }
        //Save Employment Status Type
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15622, 15621 })]
        public async Task<ActionResult> Save(EmploymentStatusTypesSaveModel model)
        {
            try
            {
                // Invalid input is answered with the model errors as JSON and the service is not
                // called.
                if (!ModelState.IsValid)
                {
                    return Json(new { isSuccess = false, message = GetModelError() });
                }

                // A non-null EmploymentStatusTypesCode marks an existing record and sends an edit,
                // while null sends an add.
                var response = model.EmploymentStatusTypesCode != null
                    ? await _apiService.EditEmploymentStatusTypes(model) : await _apiService.AddEmploymentStatusTypes(model);

                return response.IsSucceded ? (ActionResult)Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccess })
             : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {

                // The exception is logged and control falls through to the general error JSON
                // below, so the client gets isSuccess false instead of an error page.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.EXCEPTION, "Save Employment Status Types  Error", false);
            }

            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });

        }
        //Delete Employment Status Type
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15623 })]
        public async Task<ActionResult> Delete(int id)
        {

            try
            {
                // Uses the same success and failure handling as Save, including logging exceptions
                // and falling back to the general error.
                var response = await _apiService.DeleteEmploymentStatusTypes(id);
                return response.IsSucceded ? (ActionResult)Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccess })
                : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {

                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.EXCEPTION, "Delete Employment Status Types  Error", false);
            }

            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });

        }
        /// <summary>
        /// The browser may cache this list for 60 seconds, so records changed by Save or Delete can
        /// be missing from it until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAllEmploymentStatus()
        {
            var result = await _apiService.GetAllEmploymentStatusTypes();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion


    }
}
