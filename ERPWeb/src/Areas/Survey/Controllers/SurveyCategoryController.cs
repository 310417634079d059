/*
 * Backs the survey category admin screens: a paged grid read, a create/edit form, a delete, and an
 * unpaged list for dropdowns. Each action forwards to the injected survey service. The form GET
 * and POST share the Save name: the GET loads or creates the model, and the POST chooses add or
 * edit from the model's own key. The save and delete actions catch exceptions, log them, and
 * answer with JSON holding a Success flag and a message.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Survey;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Survey.Controllers
{
    public class SurveyCategoryController : BaseController
    {
        private readonly IApiSurveyService _apiSurveyService;
        public SurveyCategoryController(IApiSurveyService apiSurveyService)
        {
            _apiSurveyService = apiSurveyService;
        }

        #region Views

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27012 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region Crud

        public async Task<ActionResult> SurveyCategory_Read([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo request becomes the search's PagingRequest, so the service returns only
            // the requested page. A null result is swapped for an empty page, so the grid still
            // receives a valid data source.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = (await _apiSurveyService.GetSurveyCategriesSearch(search)).Response;
            if (response == null)
                response = new PagingResult<SurveyCategoryModel>();

            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27009 })]
        public async Task<ActionResult> Save(int? id)
        {
            SurveyCategoryModel model;
            // With no id, this is a new category, so an empty model is shown. With an id, the
            // stored category is fetched. AJAX requests get the form as a partial view.
            if (id.HasValue)
            {
                model = (await _apiSurveyService.GetSurveyCategoryById(id.Value)).Response;
            }
            else
            {
                model = new SurveyCategoryModel();
            }
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[]
         {
            27001, 27002
        })]
        public async Task<ActionResult> Save(SurveyCategoryModel model)
        {
            try
            {
                // Invalid model state returns the collected validation errors without calling the
                // service.
                if (ModelState.IsValid == false)
                    return Json(new { Success = false, Message = GetModelError() });

                var today = GetClientDateTime(DateTime.UtcNow);

                // Any SurveyCategoryCode, even 0, sends the model to the edit call with that code.
                // Only a null code adds a new category.
                var response = model.SurveyCategoryCode.HasValue ? await _apiSurveyService.EditSurveyCategory(model, model.SurveyCategoryCode.Value) : await _apiSurveyService.AddSurveyCategory(model);

                if (response.IsSucceded)
                    return Json(new { Success = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                else
                    return ResponseFailedMessage<global::Models.Base.Resources.CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception er)
            {
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Save Survey Category Error");
            }
            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27003 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Deletes by id. A failed service response becomes a failure message carrying its
                // status code. An exception is logged and answered with the general error below.
                var response = await _apiSurveyService.DeleteSurveyCategory(id);

                if (response.IsSucceded)
                    return Json(new { Success = true, Message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
                else
                    return ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception er)
            {
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Delete Survey Category Error");
            }
            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion
        #region DropDown

        public async Task<JsonResult> GetSurveyCategories()
        {
            // Returns all categories for dropdowns, with no paging. A null result becomes an empty
            // list, so the client always receives a JSON array.
            var response = (await _apiSurveyService.GetSurveyCategories()).Response;
            if (response == null)
                response = new List<SurveyCategoryModel>();

            return Json(response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
