/*
 * Serves the course plan session section of a training course plan. It renders the section view,
 * feeds a Kendo grid with paged session rows, loads one session for editing, and adds, edits or
 * deletes sessions through the injected training API service. Each data action passes the
 * service's IsSucceded result on as JSON, or as a failure response carrying the service message
 * and status code. The grid read converts the Kendo request to a paging request and back, and the
 * POST save checks the time range before calling the service.
 */
using BLL.Base;
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Controllers;
using ERPWeb.Extensions;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Common.DTOs;
using Models.Training;
using Models.Training.Resources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    public class CoursePlanSessionController : BaseController
    {
        private readonly IApiTrainingService _apiService;

        public CoursePlanSessionController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }
        // this Action Used To Handle CoursePlanSession Section
        [Audit]
        public ActionResult Index(int id, bool isAllowedEdit, int status)
        {
            // Defaults for a new session form: today's date, with FromTime and ToTime both zero,
            // because the time of day of DateTime.Now.Date is midnight. The same model goes to
            // ViewBag and to the partial view.
            var viewModel = new CoursePlanSessionModel();
            viewModel.CoursePlanCode = id;
            ViewBag.CoursePlanCode = id;
            viewModel.SessionDate = DateTime.Now.Date;
            viewModel.FromTime = DateTime.Now.Date.TimeOfDay;
            viewModel.ToTime = DateTime.Now.Date.TimeOfDay;
            viewModel.IsAllowedEdit = isAllowedEdit;
            viewModel.Status = status;
            ViewBag.CoursePlanSessionModel = viewModel;
            ViewBag.isAllowedEdit = isAllowedEdit;
            ViewBag.status = status;
            return PartialView(viewModel);
        }

        //This Action Popoulate CoursePlanSession Data
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CoursePlanSession_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode, bool isAllowedEdit, int status, SearchCoursePlanSessionModel search)
        {
            // The plan code from the query overrides any value bound into search, and quick search
            // is forced off.
            search.CoursePlanCode = coursePlanCode;
            search.IsQuickSearch = false;
            ViewBag.CoursePlanCode = coursePlanCode;
            // Kendo's page, size, sort and filter settings become the service paging request, and
            // the result is converted back on return.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var serviceRespnse = await _apiService.CoursePlanSession_Read(search);
            if (serviceRespnse.Response.Items != null)
            {
                foreach (var item in serviceRespnse.Response.Items)
                {
                    // Duration is derived per row, e.g. FromTime 09:00 and ToTime 11:30 give
                    // SessionHours 02:30. Status and edit permission are copied from the request
                    // onto every row.
                    item.SessionHours = item.ToTime - item.FromTime;
                    item.Status = status;
                    item.IsAllowedEdit = isAllowedEdit;

                }
            }
            // On failure the rows are dropped and the service message and status code are returned
            // instead.
            return serviceRespnse.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(serviceRespnse.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<TrainingCommonRes>(serviceRespnse.Message, serviceRespnse.StatusCode);
        }
        // this Action Used To Load Record
        [HttpGet]
        public async Task<ActionResult> Save(int? id)
        {
            // With no id, a blank model is returned as JSON rather than a view.
            if (id == null)
            {
                var model = new CoursePlanSessionModel();
                model.SessionDate = DateTime.Now.Date;
                model.FromTime = DateTime.Now.Date.TimeOfDay;
                model.ToTime = DateTime.Now.Date.TimeOfDay;

                model = new CoursePlanSessionModel();
                return Json(model, JsonRequestBehavior.AllowGet);
            }
            var serviceRespnse = await _apiService.GetCoursePlanSessionById((int)id);
            if (!serviceRespnse.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(serviceRespnse.Message, serviceRespnse.StatusCode);

            }
            var modelData = serviceRespnse.Response;
            ViewBag.CoursePlanCode = modelData.CoursePlanCode;
            // Loaded records are shown as editable with status 0, whatever the section was opened
            // with.
            ViewBag.isAllowedEdit = true;
            ViewBag.status = 0;
            return PartialView("_FromCoursePlanSession", modelData);
        }

        // this Action Used To Save Record
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CoursePlanSessionModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

           
            // Compares whole minutes. ToTime before FromTime is rejected, e.g. 10:00 to 09:30 (570
            // < 600), and so is 00:00 to 00:00, the untouched default. Equal non-zero times pass.
            if (model.ToTime.TotalMinutes < model.FromTime.TotalMinutes || (model.ToTime.TotalMinutes == 0 && model.FromTime.TotalMinutes == 0))
            {
                return Json(new { success = false, message = CoursePlanRes.AttendancelimitTimeMsg });
            }

            try
            {


                // A present session code means an existing record, which is edited; otherwise a
                // new one is added.
                if (model.CoursePlanSessionCode != null)
                {
                    var serviceResponse = await _apiService.EditCoursePlanSession(model, model.CoursePlanSessionCode);
                    return serviceResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<TrainingCommonRes>(serviceResponse.Message, serviceResponse.StatusCode);

                }
                var serviceRespnse = await _apiService.AddCoursePlanSession(model);
                return serviceRespnse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<TrainingCommonRes>(serviceRespnse.Message, serviceRespnse.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged under the error category and fall through to the general
                // error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.E, "Save Course Plan Session Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        // this Action Used To Delete Record
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {

            try
            {

                // Same pattern as Save: success gives a delete message, a service failure gives
                // its own message and status code, and an exception gives the general error.
                var serviceResponse = await _apiService.RemoveCoursePlanSession(id);
                return serviceResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<TrainingCommonRes>(serviceResponse.Message, serviceResponse.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.E, "Delete Course Plan Session Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        // this function used to get the Course Plan Session List
        public async Task<ActionResult> GetCourseCategories()
        {
            // Returns the full session list from the service as JSON, allowed over GET.
            var serviceResponse = await _apiService.GetCoursePlanSessionList();
            return serviceResponse.IsSucceded ? Json(serviceResponse.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<TrainingCommonRes>(serviceResponse.Message, serviceResponse.StatusCode);
        }
    }
}
