/*
 * Maintains country configuration records entirely through the workflow API service. Index and the
 * paged grid read list them, the GET Save loads an existing record or a blank one, and the POST
 * Save chooses edit or add from whether CountryConfigrationId is present. API failures are
 * answered with the API's message and status code through ResponseFailedMessage. Any exception is
 * logged and turned into the general-error JSON reply.
 */
using ERPWeb.Areas.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{

    public class CountryConfigrationController : BaseController
    {
        private readonly IApiWorkFlowService _apiService;

        public CountryConfigrationController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.CountryConfigrationLogin })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Uses the same paging round trip as the other API grids: the Kendo request becomes a
        /// paging request, and the API's paged result becomes a grid result.
        /// </summary>
        public async Task<ActionResult> CountryConfigration_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiService.GetCountryConfigrationSearch(searchModel)).Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Both Save actions and Delete require the control privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.CountryConfigrationControl })]
        public async Task<ActionResult> Save(int? id)
        {

            CountryConfigrationModel model;

            if (id.HasValue)
                model = (await _apiService.GetCountryConfigration((object)id.Value)).Response;
            else
                model = new CountryConfigrationModel();

            // Ajax callers get the partial form, and direct navigation gets the full page.
            if (this.Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.CountryConfigrationControl })]
        public async Task<ActionResult> Save(CountryConfigrationModel model)
        {
            // Invalid input is rejected as JSON with the model errors before any API call.
            if (!ModelState.IsValid)
            {
                return Json(new { state = false, message = GetModelError() });
            }
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { state = false, message = GetModelError() });
                }

                WebApiResponse<bool> result;
                // An existing id means edit, with the id passed alongside the model, while no id
                // means add.
                if(model.CountryConfigrationId.HasValue)
                {
                    result = await _apiService.EditCountryConfigration(model, model.CountryConfigrationId);
                }
                else
                {
                    result = await _apiService.AddCountryConfigration(model);
                }

                // Success returns SaveSuccess, and a failed API response forwards its message and
                // status code, formatted against the CommonRes resources.
                if (result.IsSucceded)
                {
                    return Json(new { state = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }
           }
            catch (Exception ex)
            {
                // Exceptions, including failed API calls that throw, are logged and fall through
                // to the general-error reply.
                global::BLL.Base.LogInterface.WriteLog(ex.ToString(), global::BLL.Base.LogInterface.LogCategory.Error, "Save Country Configration Error", false);
            }

            return Json(new { state = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.CountryConfigrationControl })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The API is asked to remove the record by id, and its success flag decides the
                // reply.
                WebApiResponse<bool> result = await _apiService.RemoveCountryConfigration(id);
                if (result.IsSucceded)
                {
                    return Json(new { state = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                global::BLL.Base.LogInterface.WriteLog(ex.ToString(), global::BLL.Base.LogInterface.LogCategory.Error, "Delete Country Configration Error", false);
            }

            return Json(new { state = false, message = ValidationMessageRes.GeneralError });
        }




        /// <summary>
        /// Returns the whole unpaged list for lookups.
        /// </summary>
        public async Task<JsonResult> GetCountryConfigration()
        {
            var result = (await _apiService.GetAllCountryConfigration()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }



    }
}
