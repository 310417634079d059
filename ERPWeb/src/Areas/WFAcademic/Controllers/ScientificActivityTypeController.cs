/*
 * Handles the scientific activity type lookup for the academic workflow area through a page, a
 * Kendo grid read, an add/edit form with its submit, a delete, and a cached JSON list. Each action
 * delegates to the injected academic workflow service and inspects IsSucceded. On failure, the
 * base controller's ResponseFailedMessage turns the service message and status code into the
 * reply. Save and Delete report back through a Tuple serialized as Item1 for success and Item2 for
 * the user message. The code property on the model, not the form id, steers whether a submit edits
 * or adds.
 */
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using BLL.Base;
using DALTATO.Integration.Services.Interfaces;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ScientificActivityTypeController : BaseController
    {
        /// <summary>
        /// All data access in these actions goes through this instance, which is assigned from the
        /// constructor argument.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public ScientificActivityTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        /// <summary>
        /// Audit is applied here only; the action returns the bare view without loading data.
        /// </summary>
        [Audit, DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicScientificActivityType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The service returns every row. ToDataSourceResult below applies the grid's paging,
            // sorting and filtering to that in-memory list.
            var response = await _apiWorkFlowAcademicService.GetAcademicScientificActivityType();
            // Nothing here catches exceptions, so a throwing service call propagates rather than
            // producing a Tuple reply.
            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            var result = response.Response.ToDataSourceResult(request);
            // AllowGet is set because MVC's Json result blocks GET requests otherwise.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opening with no id gives a blank model for creation; an id fetches the existing record
        /// to edit.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicScientificActivityTypeModel();

            if (id != null)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicScientificActivityType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                // The fetched record replaces the blank instance.
                model = response.Response;
            }
            // Ajax requests receive a partial view suitable for embedding; other requests get the
            // full view.
            if (this.Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// A model carrying a ScientificActivityTypeCode of 12 goes to Edit with 12 as the key; one
        /// with a null code goes to Add.
        /// </summary>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicScientificActivityTypeModel model)
        {
            // This check is outside the try, so a model-state failure returns its error text with
            // false and skips the service entirely.
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<Boolean, String>(false, GetModelError()));
            }
            try
            {
                if (model.ScientificActivityTypeCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicScientificActivityType(model, model.ScientificActivityTypeCode);
                    return response.IsSucceded ? Json(new Tuple<Boolean, String>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicScientificActivityType(model);
                    return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }

            catch (Exception e)
            {
                // Exceptions from the service call are logged with their full text, and execution
                // continues to the generic error reply.
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Save  Scientific Activity Type Error");
            }
            // Execution arrives here only after a caught exception, as each branch returns its own
            // result.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));

        }

        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes directly to the service; deletes have no validation step.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicScientificActivityType(id);
                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception e)
            {
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Delete  Scientific Activity Type Error");
            }
            // A failure reported by the service returns through ResponseFailedMessage, so this
            // generic message is used only after an exception.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Browsers may serve a cached copy for up to 60 seconds, so recent saves or deletes can be
        /// missing from this list briefly.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicScientificActivityType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicScientificActivityType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            // The raw list is returned with no grid paging or filtering applied.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
