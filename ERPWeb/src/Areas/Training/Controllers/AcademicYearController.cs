/*
 * Serves the academic year screens: an index view, a paged grid read, a form that loads an
 * existing year or a blank one, save and delete posts, and a short-cached list of years. Every
 * action forwards to the injected training API service and checks IsSucceded on its response. A
 * failure goes to the base ResponseFailedMessage helper with the service's message and status
 * code. Saves and deletes answer with a JSON object of success and retMsg for the calling page to
 * read.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;

using Models.Base;
using Models.Base.Resources;
using Models.Training;
using Models.Training.Resources;

using BLL.Base;

using ERPWeb.Areas.Training.IServices;
using ERPWeb.Controllers;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    /// <summary>
    /// Academic Year Controller Controller
    /// </summary>
    public class AcademicYearController : BaseController
    {
        /// <summary>
        /// Training API client supplied through the constructor; the controller keeps no other
        /// state, so each action is one round trip to this service.
        /// </summary>
        private readonly IApiTrainingService _apiService;

        #region " --- Constructors --- "

        public AcademicYearController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }

        #endregion

        #region " --- Actions --- "

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 24081 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 24081 })]
        public async Task<ActionResult> AcademicYear_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo grid request (page, size, sort, filters) is turned into the service's
            // paging request and attached to the search. The service then returns one page as a
            // PagingResult, which is converted back into the grid's DataSourceResult shape.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<AcademicYearModel>> result = await _apiService
                                                                                .GetAcademicYear_Read(
                                                                                    search);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(result.Message, result.StatusCode);
            }
            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        #region " --- Save --- "

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 24082, 24083 })]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicYearModel model;
            // A null id means a new year, so the form gets an empty model. Any value loads that
            // year from the service first, and a failed load returns before any view is rendered.
            if (id != null)
            {
                var resultResponse = await _apiService.GetAcademicYear(id);

                if (!resultResponse.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
                }


                model = resultResponse.Response;
            }
            else
            {
                model = new AcademicYearModel();
            }

            // Ajax callers get the form as a partial view without the layout; a normal navigation
            // gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 24082, 24083, 24085 })]
        public async Task<ActionResult> Save(AcademicYearModel model)
        {
            // Validation errors come back as JSON rather than the form, so the client can show
            // them without a page reload.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, retMsg = GetModelError() });
            }
            
            try
            {
                // A non-null AcademicYearCode marks an existing record and is passed as the key of
                // an edit; a null code means the record is added. For example, code 7 calls
                // EditAcademicYear(model, 7).
                if (model.AcademicYearCode != null)
                {
                    var resultResponse = await _apiService.EditAcademicYear(model, model.AcademicYearCode);
                    
                    if (!resultResponse.IsSucceded)
                    {
                        return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
                    }

                }
                
                else
                {
                    var resultResponse = await _apiService.AddAcademicYear(model);
                 
                    if (!resultResponse.IsSucceded)
                    {
                        return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message,
                            resultResponse.StatusCode);
                    }

                }
                return Json(new { success = true, retMsg = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // Any exception from the service call is logged and swallowed. Control then falls
                // through to the general error JSON below, so the client never sees the exception
                // text.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Save Academic Year Error");
            }
            return Json(new { success = false, retMsg = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 24084 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {                

                // Deletes by id. A failed response goes through the shared failure helper, while a
                // thrown exception is logged and ends in the general error JSON after the catch.
                var resultResponse = await _apiService.RemoveAcademicYear(id);
                
                if (!resultResponse.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
                }

                return Json(new { success = true, retMsg = ValidationMessageRes.DeleteSuccess });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Delete Academic Year Error");
            }
            return Json(new { success = false, retMsg = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// The browser may reuse this list for 30 seconds. A year added or deleted within that
        /// window can be missing from, or still shown in, lists fed by this action.
        /// </summary>
        [OutputCache(Duration = 30, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicYears()
        {
            var resultResponse = await _apiService.GetAcademicYearList();
            if (!resultResponse.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
            }
            return Json(resultResponse.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #endregion
    }

}
