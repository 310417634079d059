/*
 * Handles the organization category screens through the injected IApiBasicDataService rather than
 * a local repository. The service searches, loads, saves and removes categories; each call returns
 * a response whose IsSucceded, Message and StatusCode decide whether the action returns data or a
 * failure built by ResponseFailedMessage with OrganizationCategoryRes resources. Authorization
 * uses the static CommonHelper.CheckAuthorization. Saves stamp the model with audit data before
 * sending it, instead of writing a separate background audit log.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.BasicData.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.BasicData.Controllers
{
    /// <summary>
    /// Organization Category Controller
    /// </summary>
    public class OrganizationCategoryController : BaseController
    {
        /// <summary>
        /// Basic Data API service.
        /// </summary>
        private readonly IApiBasicDataService _apiBasicDataService;

        /// <summary>
        /// Organization Category Controller constructor
        /// </summary>
        public OrganizationCategoryController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            // Records this screen's menu code in session during construction, so it is set before
            // any action runs; this needs HttpContext.Current, so the controller must be created
            // within a request.
            System.Web.HttpContext.Current.Session["CurrentMenuCode"] = ((int)SystemMenus.OrganizationCategory).ToString();
        }

        /// <summary>
        /// Organization Category view
        /// </summary>
        /// <returns></returns>
        [Audit]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization((int)CommonPrivileges.SearchOrganizationCategory))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        /// <summary>
        /// Get Organization Category as per search criteria
        /// </summary>
        /// <param name="request">Data Source Request</param>
        /// <param name="search">Quick Search Model</param>
        /// <returns>Action result</returns>
        public async Task<ActionResult> OrganizationCategory_Read([DataSourceRequest] DataSourceRequest request
            , QuickSearchModel search)
        {
            // The Kendo paging request is placed on the search model so the API applies the
            // paging; its paged result is then converted back into a grid DataSourceResult.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiBasicDataService.SearchOrganizationCategory(search);
            // A failed API call returns a message built from the API's message and status code
            // instead of grid data.
            if (!response.IsSucceded)
                return ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add/Update Organization Category data
        /// </summary>
        /// <param name="id">Organization Category code</param>
        /// <returns></returns>
        public async Task<ActionResult> Save(int? id)
        {
            if (!CommonHelper.CheckAuthorization(id == null ? (int)CommonPrivileges.AddOrganizationCategory
                : (int)CommonPrivileges.EditOrganizationCategory))
            {
                return View(UnAuthorized);
            }
            // A new category opens an empty form without calling the API, and only edits fetch the
            // existing record; both paths return a partial view.
            if (id == null)
                return PartialView(new OrganizationCategoryModel());

            var response = await _apiBasicDataService.GetOrganizationCategory(id);
            if (!response.IsSucceded)
                return ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            return PartialView(response.Response);
        }

        /// <summary>
        /// Add/Update Organization Category model data
        /// </summary>
        /// <param name="model">Organization Category Model</param>
        /// <returns>Action result</returns>
        [HttpPost]
        public async Task<ActionResult> Save(OrganizationCategoryModel model)
        {
            if (!CommonHelper.CheckAuthorization((int)CommonPrivileges.SaveOrganizationCategory))
            {
                return View(UnAuthorized);
            }
            try
            {
                // Validation sits inside the try block, so an exception during it also ends in the
                // logged GeneralError response.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, error = GetModelError() });
                }
                // The audit stamp uses the client's local time, derived from the current UTC time,
                // in both Gregorian and Hijri form, together with the current user code.
                var clientDate = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<OrganizationCategoryModel> response;
                if (model.OrganizationCategoryCode != null)
                {
                    // Edits fill the audit data with the AddEditDate option and inserts use Add;
                    // the presence of the model's code is what selects the edit path.
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDate,
                        DateUtilities.ConvertDateToHijri(clientDate), CurrentUser.UserCode, CreateModifyModel.FillOptions.AddEditDate);
                    response = await _apiBasicDataService.EditOrganizationCategory(model, model.OrganizationCategoryCode);
                }
                else
                {
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDate,
                        DateUtilities.ConvertDateToHijri(clientDate), CurrentUser.UserCode, CreateModifyModel.FillOptions.Add);
                    response = await _apiBasicDataService.AddOrganizationCategory(model);
                }
                // The API message priorityExist is turned into a localized error through
                // ResourceMessage and returned with success false. For example, an add rejected
                // with that message gets this response, while any other failure goes to
                // ResponseFailedMessage.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new
                    {
                        success = false,
                        error = ResourceMessage<OrganizationCategoryRes>(response.Message)
                    }, JsonRequestBehavior.AllowGet);
                }
                if (response.IsSucceded)
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                return ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Save Organization Category Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Delete Organization Category data
        /// </summary>
        /// <param name="id">Organization Category code</param>
        /// <returns>Action result</returns>
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)CommonPrivileges.DeleteOrganizationCategory))
            {
                return View(UnAuthorized);
            }
            try
            {
                // The API decides whether removal is allowed; its failure message and status code
                // are passed on to ResponseFailedMessage.
                var response = await _apiBasicDataService.RemoveOrganizationCategory(id);
                if (response.IsSucceded)
                    return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
                return ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete Organization Category Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Get List of Organization Category 
        /// </summary>
        /// <returns>Json with Organization Category model</returns> 
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetOrganizationCategorys()
        {
            // The parameterless GetOrganizationCategory call returns the category list, which the
            // client may cache for 60 seconds under the OutputCache attribute.
            var response = await _apiBasicDataService.GetOrganizationCategory();
            if (!response.IsSucceded)
                return ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
