/*
 * Maintains trainers through the training API service: a paged grid read, a create and edit form,
 * deletion, two JSON lookups and a flag that marks an employee as an internal trainer. Each action
 * forwards to the matching service call and maps a failed response through ResponseFailedMessage.
 * The POST actions also catch exceptions, log them and reply with a general error JSON. Save
 * chooses between edit and add by whether TrainerCode is set.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Training;
using Models.Training.Resources;
using ERPWeb.Areas.Training.IServices;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    public class TrainerController : BaseController
    {
        private readonly IApiTrainingService _apiService;
        public TrainerController(IApiTrainingService apiTrainingService)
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
        public async Task<ActionResult> Trainer_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // Only the paging request is filled in from the Kendo request; the rest of the quick
            // search model is forwarded as bound.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<TrainerModel>> pagingResponse = await _apiService.GetTrainer_Read(search);
            if (!pagingResponse.IsSucceded)
                return ResponseFailedMessage<TrainingCommonRes>(pagingResponse.Message, pagingResponse.StatusCode);
            return Json(ConvertPagingResultToDataSourceResult(pagingResponse.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            TrainerModel model;
            // With an id, the existing trainer is loaded and an API failure is returned at once;
            // without one, the form starts from a blank model.
            if (id.HasValue)
            {
                var response = await _apiService.GetTrainer(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
                model = new TrainerModel();
            // Ajax requests get the form as a partial view, and other requests get the full view
            // of the same model.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(TrainerModel model)
        {
            // Invalid input returns success=false with the model errors before any API call.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            try
            {
                // A non-null TrainerCode edits that trainer; null adds a new one.
                if (model.TrainerCode != null)
                {
                    var response = await _apiService.EditTrainer(model, model.TrainerCode);
                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiService.AddTrainer(model);
                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Save Trainer Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Removes one trainer by id; the reply carries the delete success message or the
                // mapped API failure.
                var response = await _apiService.RemoveTrainer(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Delete Trainer Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetTrainers()
        {
            // Returns the full trainer list as JSON, allowed over GET for dropdown-style callers.
            var response = await _apiService.GetTrainerList();
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
        }

        public async Task<ActionResult> GetInternalTrainers()
        {
            // Returns the internal trainers as JSON in the same way as GetTrainers.
            var response = await _apiService.GetInternalTrainers();
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SetEmployeeAsInternalTrainer(int employeeCode, bool status)
        {
            try
            {
                // The status flag and employee code are packed into one model, and the API applies
                // that flag to that employee.
                var model = new SetInternalTrainerModel();
                model.Status = status;
                model.EmployeeCode = employeeCode;
                var response = await _apiService.SetEmployeeAsInternalTrainer(model);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Set Employee As Internal Trainer Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
    }
}
