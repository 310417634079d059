/*
 * Serves the award type lookup list of the academic workflow area through a page shell, a Kendo
 * grid feed, an add/edit form, save and delete endpoints, and a plain JSON list. Every action
 * forwards to the injected academic workflow service and checks IsSucceded. A failed response
 * becomes an error result through the base controller's ResponseFailedMessage. Save and Delete
 * answer with a Tuple that serializes as Item1, a success flag, and Item2, a message.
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
    public class AwardTypeController : BaseController
    {
        /// <summary>
        /// Every service-backed action reads through this one instance, assigned once from the
        /// constructor argument.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public AwardTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        /// <summary>
        /// This is the only action carrying Audit; it renders the view without a model and makes no
        /// service call.
        /// </summary>
        [Audit, DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicAwardType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The whole list is fetched. ToDataSourceResult then applies the grid request's
            // paging, sorting and filtering in memory.
            var response = await _apiWorkFlowAcademicService.GetAcademicAwardType();
            // There is no try/catch here, unlike Save and Delete, so an exception thrown by the
            // service propagates out of the action.
            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            var result = response.Response.ToDataSourceResult(request);
            // AllowGet is required because MVC's Json result rejects GET requests by default.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// With id null the form gets a blank model for adding; otherwise the record is loaded for
        /// editing.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicAwardTypeModel();

            if (id != null)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicAwardType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            // Ajax callers, such as a popup, get the partial view; direct navigation gets the full
            // layout.
            if (this.Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// Add or edit is chosen by AwardTypeCode, not by the id the form was opened with. A model
        /// whose code is 7 goes to Edit with key 7, and a null code goes to Add.
        /// </summary>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicAwardTypeModel model)
        {
            // This check sits outside the try, so invalid input returns the model-state error text
            // with a false flag and never reaches the service.
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<Boolean, String>(false, GetModelError()));
            }
            try
            {
                if (model.AwardTypeCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicAwardType(model, model.AwardTypeCode);
                    return response.IsSucceded ? Json(new Tuple<Boolean, String>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicAwardType(model);
                    return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }

            catch (Exception e)
            {
                // An exception from either service call is logged with its full text and then
                // falls through to the generic reply below.
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Save  Award Type Error");
            }
            // This is reached only after a caught exception, since both branches above return.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));

        }

        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The integer id is passed straight to the service; no model validation applies to
                // deletes.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicAwardType(id);
                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception e)
            {
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Delete Award Type Error");
            }
            // A service-reported failure never gets here; it returns through ResponseFailedMessage
            // instead.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a change made through Save or
        /// Delete may not show here until the cached copy expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicAwardType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicAwardType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            // Unlike the grid feed, this returns the raw list unpaged and unfiltered.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
