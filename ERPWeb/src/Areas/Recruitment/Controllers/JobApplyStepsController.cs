/*
 * Serves the recruitment screens that manage interview stages, passing every read and write
 * through the injected recruitment API service. The grid read converts a Kendo request to a paging
 * request and back, and the add/edit form is loaded by the GET Save and submitted to the POST
 * Save, which decides between edit and add. Write actions turn service failures and exceptions
 * into JSON objects carrying a data flag and a message. Two cached lookup actions give the client
 * the stage list and a list of insertable template fields built by reflection.
 */
using BLL.Base;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using Models.Recruitment.Resources;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class JobApplyStepsController : BaseController
    {
        /// <summary>
        /// The only dependency, set once in the constructor and shared by every action.
        /// </summary>
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public JobApplyStepsController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }
        // GET: JobApplySteps
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> InterviewStages_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo paging, sort and filter settings travel to the service inside the search
            // model.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var objData = (await _apiRecruitmentService.GetPersonalInterviewStages_Read(search)).Response;
            // A null response becomes an empty paging result, so the grid gets an empty data set
            // instead of null.
            objData = objData ?? new PagingResult<PersonalInterviewStagesModel>();
            return Json(ConvertPagingResultToDataSourceResult(objData), JsonRequestBehavior.AllowGet);
        }


        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            PersonalInterviewStagesModel model;
            // No id means a new stage, so the form opens on an empty model; with an id the
            // existing stage is fetched first and a failed fetch returns the error in place of the
            // form.
            if (id.HasValue)
            {
                var response = await _apiRecruitmentService.GetPersonalInterviewStages(id.Value);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<CompanyDomainRes>(response.Message, response.StatusCode);

                model = response.Response;
            }
            else
            {
                model = new PersonalInterviewStagesModel();
            }
            return PartialView(model);
        }


        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(PersonalInterviewStagesModel model)
        {
            // Invalid input returns the model errors before any service call is made.
            if (!ModelState.IsValid)
                return Json(new { data = false, message = GetModelError() });

            try
            {
                // A non-null stage code marks an existing stage to update; a null code sends the
                // model to the add call.
                if (model.PersonalInterviewStageCode != null)
                {
                    var response = await _apiRecruitmentService.EditPersonalInterviewStage(model, model.PersonalInterviewStageCode);
                    return response.IsSucceded ? Json(new { data = true, message = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CompanyDomainRes>(response.Message, response.StatusCode);
                }

                var addResponse = await _apiRecruitmentService.AddPersonalInterviewStage(model);
                return addResponse.IsSucceded ? Json(new { data = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CompanyDomainRes>(addResponse.Message, addResponse.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception is logged in full, while the client gets only the general error
                // message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save job Apply Steps Error");
                return Json(new { data = false, message = ValidationMessageRes.GeneralError });
            }
        }



        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed removal returns the service's message and status code through the
                // shared failure helper.
                var response = await _apiRecruitmentService.RemovePersonalInterviewStage(id);
                return response.IsSucceded ? Json(new { data = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<CompanyDomainRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete job Apply Steps Error");
                return Json(new { data = false, message = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so new or changed stages can take
        /// that long to appear.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetjobApplySteps(int recruitJobCode)
        {
            var steps = (await _apiRecruitmentService.GetPersonalInterviewStages()).Response;
            return Json(steps, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 120, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetDynamicFields()
        {
            var model = new jobApplyStepsFields();
            var fieldsList = new List<object>();
            // Only properties with a Display attribute become fields; the others are skipped.
            foreach (var prop in model.GetType().GetProperties())
            {
                var display = prop.GetCustomAttribute(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute)) as System.ComponentModel.DataAnnotations.DisplayAttribute;
                if (display != null)
                {
                    // The display name is looked up as a key in the attribute's resource type, so
                    // the label follows the current culture.
                    var resourceManager = new System.Resources.ResourceManager(display.ResourceType);
                    // For a property named X the html is a non-editable span holding
                    // "@Raw(Model.X)", a placeholder token the editor inserts into template text.
                    fieldsList.Add(new
                    {
                        name = resourceManager.GetString(display.Name),
                        html = "<span contenteditable='false'>@Raw(Model." + prop.Name + ")</span>"
                    });
                }
            }

            return Json(fieldsList, JsonRequestBehavior.AllowGet);
        }
    }
}
