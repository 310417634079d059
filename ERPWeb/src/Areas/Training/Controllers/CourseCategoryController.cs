/*
 * Serves the course category pages of the Training area through the injected training API service.
 * A Kendo grid reads pages through CourseCategory_Read, and a GET Save builds the form while a
 * POST Save submits it. Delete removes a record, and GetCourseCategories returns an unpaged JSON
 * list. API failures are turned into responses by ResponseFailedMessage with the API's message and
 * status code. The POST actions also catch exceptions, log them and answer with a generic error
 * JSON object.
 */
using BLL.Common.Resources;
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Controllers;
using ERPWeb.WebModels.Common;
using ERPWeb.DALTATOMembership;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Training;
using Models.Training.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Models.Base.Resources;

namespace ERPWeb.Areas.Training.Controllers
{
    public class CourseCategoryController : BaseController
    {
        private readonly IApiTrainingService _apiService;
        public CourseCategoryController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }
        

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CourseCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging and sorting arrive as a Kendo DataSourceRequest and must be copied
            // into the search model before the call, since the service only receives the
            // QuickSearchModel.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<CourseCategoryModel>> responseData = await _apiService.GetCourseCategory_Read(search);

            if (!responseData.IsSucceded) return ResponseFailedMessage<TrainingCommonRes>(responseData.Message, responseData.StatusCode);

            // The API's PagingResult is reshaped into the DataSourceResult form the Kendo grid
            // reads; AllowGet is required because this JSON answers GET requests.
            return Json(ConvertPagingResultToDataSourceResult(responseData.Response), JsonRequestBehavior.AllowGet);

        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            CourseCategoryModel model;
            // With an id the form is pre-filled from the API for editing; without one an empty
            // model opens a create form.
            if (id.HasValue)
            {
                var response = await _apiService.GetCourseCategory(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;

            }
            else
            {
                model = new CourseCategoryModel();
            }

            // Ajax callers get only the partial view, while a normal navigation gets the full view
            // with the same model.
            if (Request.IsAjaxRequest()) return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CourseCategoryModel model)
        {
            // Invalid input returns a JSON failure carrying the model-state errors before any API
            // call is made.
            if (!ModelState.IsValid) return Json(new { IsSucceded = false, Msg = GetModelError() });

            try
            {
                // A non-null CourseCategoryCode marks an existing record, so the edit path runs; a
                // new category arrives with a null code and takes the add path.
                if (model.CourseCategoryCode != null)
                {
                    var editResponse = await _apiService.EditCourseCategory(model, model.CourseCategoryCode);
                    if (editResponse.IsSucceded)
                    {
                        return Json(new { IsSucceded = true, Msg = ValidationMessageRes.SaveSuccess });
                    }

                    return ResponseFailedMessage<TrainingCommonRes>(editResponse.Message, editResponse.StatusCode);
                }
                else
                {
                    var addResponse = await _apiService.AddCourseCategory(model);
                    if (addResponse.IsSucceded)
                    {
                        return Json(new { IsSucceded = true, Msg = ValidationMessageRes.SaveSuccess });
                    }

                    return ResponseFailedMessage<TrainingCommonRes>(addResponse.Message, addResponse.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while building a failure response, is logged
                // here and falls through to the generic error JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PresentLayer, "Save Course Category Error");
            }

            return Json(new { IsSucceded = false, Msg = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // API failures come back inside the response rather than as exceptions, so they
                // are answered through ResponseFailedMessage; only thrown errors reach the catch.
                var response = await _apiService.RemoveCourseCategory(id);

                if (response.IsSucceded)
                {
                    return Json(new { IsSucceded = true, Msg = ValidationMessageRes.DeleteSuccess });
                }

                return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.PresentLayer, "Delete Course Category Error");
            }

            return Json(new { IsSucceded = false, Msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this JSON for 30 seconds, so a category added or renamed in that
        /// window can be missing from a client that already fetched the list.
        /// </summary>
        [OutputCache(Duration = 30, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCourseCategories()
        {
            var responseData = await _apiService.GetCourseCategoryList();

            if (!responseData.IsSucceded) return ResponseFailedMessage<TrainingCommonRes>(responseData.Message, responseData.StatusCode);

            return Json(responseData.Response, JsonRequestBehavior.AllowGet);
        }        
    }
}
