/*
 * Serves the archive category screens: an index page, a paged grid feed, an add/edit form with its
 * save and delete posts, and two lookup lists cached on the client. Each action forwards to the
 * injected archive company service and turns its result into a view or JSON. Reads fall back to
 * empty results when the service response is null. Writes answer with a Success flag and a
 * message, and any thrown exception is logged and answered with the general error text. The GET
 * Save prepares the form model that the POST Save later receives back.
 */
using BLL.Archive;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Archive.Resources;
using Models.Base;
using Models.Security;
using Models.Base.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Models.Common;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class CategoryController : BaseController
    {
        /// <summary>
        /// interface for archive company service
        /// </summary>
        private readonly IApiArchiveCompanyService _apiService;

        /// <summary>
        /// CategoryController constructor
        /// </summary>
        /// <param name="apiPMSService">interface for archive company service</param>
        public CategoryController(IApiArchiveCompanyService apiPMSService)
        {
            // Set once per controller instance; every action below calls through this service.
            _apiService = apiPMSService;
        }

        /// <summary>
        /// Index action of CategoryController.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Category_Read })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Read a page of Categories from the archive service
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Category_Read })]
        public async Task<ActionResult> Category_Read([DataSourceRequest] DataSourceRequest request, ArchiveCompanyCommonSearchModel search)
        {
            // The grid's paging, sorting and filtering are copied onto the search model, so the
            // service call carries both the user's filters and the requested page.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiResult = await _apiService.GetCategorys_Read(search);
            PagingResult<CategoryGridModel> model = apiResult.Response;
            // A null response becomes an empty page, so the grid gets an empty result set rather
            // than null.
            if (model == null)
            {
                model = new PagingResult<CategoryGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(model), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save View for add or edit Category
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Category_Edit, (int)SecurityPrivilegeEnum.Category_Add })]
        public async Task<ActionResult> Save(int? id)
        {
            CategoryModel model;
            // With an id, the existing category is loaded for editing; without one, a fresh model
            // is created for an add.
            if (id.HasValue)
            {
                var apiResult = await _apiService.GetCategory(id);
                if (!apiResult.IsSucceded)
                {
                    // A failed lookup stops here, so the form is never rendered without a model.
                    return ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }
                else
                    model = apiResult.Response;
            }
            else
            {
                model = new CategoryModel();
                // A new category is pre-filled with the next serial number from the service before
                // the form opens.
                var apiResut = await _apiService.GetNextSerialCategory();
                model.SerialNo = apiResut.Response;
            }

            // The city list depends on the chosen model's country code, so this call must come
            // after the model is set; for a new model it uses whatever CountryCode a fresh
            // CategoryModel holds.
            var cities = await _apiService.GetCityList(model.CountryCode);

            // Falls back to an empty list, so the view always gets a non-null city collection.
            ViewBag.Cities = cities.Response ?? new List<CityModel>();

            // Ajax callers get only the partial markup, for example to fill a popup; a normal
            // request gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// save Action for add or update Category's data
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Category_Save, (int)SecurityPrivilegeEnum.Category_Add })]
        public async Task<ActionResult> Save(CategoryModel model)
        {
            // Validation errors are returned as JSON, and the service is not called.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }

            try
            {
                // A non-null CategoryCode marks an existing record: a model posted with
                // CategoryCode 5 goes to EditCategory, while one with a null code goes to
                // AddCategory.
                if (model.CategoryCode!=null)
                {
                    var apiResult = await _apiService.EditCategory(model);
                    return apiResult.IsSucceded
                        ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }
                else
                {
                    var apiResult = await _apiService.AddCategory(model);
                    return apiResult.IsSucceded
                        ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }
            }
            catch (Exception ex)
            {

                // The exception is only logged; control falls through to the general error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error,
                              "Save Category Error", false);
            }

            // Reached only when a service call above threw.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Delete action for remove Category
        /// </summary>
        /// <param name="id">primary key of Category</param>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Category_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service's success flag chooses between the delete success message and the
                // service's own failure message and status code.
                var apiResult = await _apiService.RemoveCategory(id);
                return apiResult.IsSucceded
                   ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess })
                   : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Category Error", false);
            }
            // Reached only when RemoveCategory threw.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Get Category List
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCategoryList()
        {
            // The response is cached on the client for 60 seconds, so repeated loads within that
            // window may not reach the server; a null list is returned as an empty JSON array.
            var apiResult = await _apiService.GetCategoryList();
            IList<CategoryListModel> list = apiResult.Response;
            if (list == null)
            {
                list = new List<CategoryListModel>();
            }

            return Json(list, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Uses the same 60-second client cache and empty-list fallback as GetCategoryList, but
        /// returns CategoryCustomListModel items from a separate service call.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCategoryWithContryAndCityList()
        {
            var apiResult = await _apiService.GetCategoryWithContryAndCityList();
            IList<CategoryCustomListModel> list = apiResult.Response;
            if (list == null)
            {
                list = new List<CategoryCustomListModel>();
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}
