/*
 * Manages category tasks through the injected workflow API service; no action here touches a
 * database directly. The grid read copies the Kendo paging request into the quick-search model,
 * calls the search endpoint and converts the paged response back for the grid. The GET Save either
 * loads one record by id or starts an empty model. The POST Save and Delete return JSON: a fixed
 * success message, the API's own message and status code through ResponseFailedMessage, or a
 * general error after an exception has been logged.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.Owin.BuilderProperties;
using Microsoft.Owin.Security;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using Models.Personal.Resources;
using Models.Recruitment.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOWeb.Helper;
using System;
using System.Dynamic;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using static System.Collections.Specialized.BitVector32;
using static System.Net.Mime.MediaTypeNames;
using System.Threading.Tasks;
namespace ERPWeb.Controllers
{
    public class CategoryTaskController : BaseController
    {
        /// <summary>
        /// Set once by the constructor; every action that reads or writes data awaits a call on
        /// this service.
        /// </summary>
        private readonly IApiWorkFlowService _apiService;
        public CategoryTaskController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.ViewCategoryTask })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> CategoryTask_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {

            // Paging, sorting and filtering from the grid ride inside the search model, so the API
            // receives the quick-search criteria and the page window as one object.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiService.GetCategoryTaskSearch(searchModel);


            // Only the Response payload is converted into the grid's result shape; no other field
            // of the API wrapper is examined here.
            var result = ConvertPagingResultToDataSourceResult(apiResult.Response);

            // AllowGet is required because MVC refuses to return JSON to a GET request by default,
            // and the grid may read with GET.
            return Json(result, JsonRequestBehavior.AllowGet);

        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CreateAndEditCategoryTask })]
        public  async Task<ActionResult> Save(int? id)
        {

             CategoryTaskModel ent;
            // A supplied id means an existing record is loaded from the API for editing; without
            // one the form starts from a blank model.
            if (id != null)
            { 
                var apiResult = await _apiService.GetCategoryTaskById((int)id);
                ent = apiResult.Response;
            }
            else
            {
                ent = new CategoryTaskModel();
            }

            // AJAX callers get the view without its layout, while direct navigation gets the full
            // page; both receive the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(ent);
            }
            return View(ent);
        }

        /// <summary>
        /// Either privilege is enough to post here; the edit branch also needs the create-and-edit
        /// privilege, so a user who may only create can't change an existing category.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CreateAndEditCategoryTask, (int)Privilege.CreateCategoryTask })]
        public async Task<ActionResult> Save(CategoryTaskModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }


                DALTATO.Integration.Dto.WebApiResponse<int> response;


                // A non-null CategoryTaskCode marks the posted model as an existing record and
                // chooses edit; a null code chooses add.
                if (model.CategoryTaskCode != null)
                {
                    if (!CheckAuthorization((int)Privilege.CreateAndEditCategoryTask))
                        return View(UnAuthorized);
                    response = await _apiService.EditCategoryTask(model);
                }
                else
                {
                    response = await _apiService.AddCategoryTask(model);
                }

                // The API decides success; on failure its message and status code are handed to
                // ResponseFailedMessage with CommonRes as the resource type.
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);


            }
            catch (Exception ex)

            {
                // After logging, control falls through to the general-error JSON below, so the
                // client still gets a JSON reply instead of an error page.
                LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Save Category Task Error");

            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.DeleteCategoryTask })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes to the API unchanged; the reply is built from the API's outcome in
                // the same way as in Save.
                var response = await _apiService.DeleteCategoryTask(id);

                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                      : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Delete Category Task Error");

            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns the API's complete list, unpaged and with no privilege attribute, as JSON that
        /// may be fetched with GET.
        /// </summary>
        public async Task<JsonResult> GetCategoryTask()
        {
            var apiResults = await _apiService.GetAllCategoryTask();


            return Json(apiResults.Response, JsonRequestBehavior.AllowGet);
        }








    }
}
