/*
 * Serves survey type maintenance: an index page, a server-paged Kendo grid, actions to load, save
 * and delete a type, and two JSON lists of types. Grid reads convert the Kendo request into a
 * paging request on the search model and return the service's page as a DataSourceResult. Saves
 * and deletes answer with a Tuple of success flag and message, and any exception is logged and
 * answered with a general error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using Models.Base.Resources;
using Models.Attendance.Resources;
using Models.Survey;
using BLL.Base;
using Models.BasicData.Resources;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Survey.Controllers
{
    public class SurveyTypeController : BaseController
    {
        #region Constructor and Objects

        // Make Object From Service
        private readonly IApiSurveyService _apiSurveyService;

        public SurveyTypeController(IApiSurveyService apiSurveyService)
        {
            _apiSurveyService = apiSurveyService;
        }
        #endregion

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27004 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }


        /// <summary>
        /// Fill Telerik Grid
        /// </summary>
        public async Task<ActionResult> SurveyType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The converted Kendo request rides on the search model, which is what the service
            // pages by.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Search Response
            var surveyTypeResult = (await _apiSurveyService.GetSurveyTypesSearch(search)).Response;
            // A null response becomes an empty page, so the grid always gets a result object.
            if (surveyTypeResult == null)
                surveyTypeResult = new PagingResult<SurveyTypeModel>();

            return Json(ConvertPagingResultToDataSourceResult(surveyTypeResult), JsonRequestBehavior.AllowGet);
        }
       
        /// <summary>
        /// return partial view depends on id
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27005 })]
        public async Task<ActionResult> Save(int? id)
        {
            SurveyTypeModel model;
            // Any non-null id, including 0, is loaded from the service; only a missing id gives a
            // blank model. For example, Save?id=0 fetches type 0, while Save with no id starts a
            // new type.
            if (id != null)
            {
                model = (await _apiSurveyService.GetSurveyTypeById(id.Value)).Response;
            }
            else
            {
                model = new SurveyTypeModel();
            }
            // Ajax requests receive the partial form, and other requests receive the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27001, 27002 })]
        public async Task<ActionResult> Save(SurveyTypeModel model)
        {

            try
            {
                // Invalid input returns false with the model errors, and the service is not
                // called.
                if (!ModelState.IsValid)
                {
                    return Json(new Tuple<bool, string>(false, GetModelError()));
                }

                WebApiResponse<int> response;
                // A SurveyTypeCode value means an edit of that type; when adding, the code is left
                // null.
                if (model.SurveyTypeCode.HasValue)
                {
                    response = await _apiSurveyService.EditSurveyType(model, model.SurveyTypeCode.Value);
                }
                else
                {

                    response = await _apiSurveyService.AddSurveyType(model);
                }

                // On failure the service's message and status code are passed to
                // ResponseFailedMessage with CommonRes.
                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception exp)
            {
                // The full exception text is logged, and control falls through to the
                // general-error reply.
                LogInterface.WriteLog(exp.ToString(), LogCategory.ERROR, "Save Survey Type Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27003 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes to the service as given; its IsSucceded flag picks the reply.
                var response = await _apiSurveyService.DeleteSurveyType(id);

                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogCategory.ERROR, "Delete Survey Type Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        #region Cascading Methods
        /// <summary>
        /// Returns every survey type from the service, with a null response replaced by an empty
        /// list so the client always receives a JSON array.
        /// </summary>
        public async Task<JsonResult> GetSurveyTypes()
        {
            var response = (await _apiSurveyService.GetSurveyTypes()).Response;
            if(response == null)
                response = new List<SurveyTypeModel>();

            // AllowGet is needed because MVC refuses to return JSON to a GET request by default.
            return Json(response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Works like GetSurveyTypes, but takes its list from the service's without-categories
        /// call, again falling back to an empty list.
        /// </summary>
        public async Task<JsonResult> GetSurveyTypesWithoutCategories()
        {
            var response = (await _apiSurveyService.GetSurveyTypesWithoutCategories()).Response;
            if (response == null)
                response = new List<SurveyTypeModel>();

            return Json(response, JsonRequestBehavior.AllowGet);
        }


        #endregion
    }
}
