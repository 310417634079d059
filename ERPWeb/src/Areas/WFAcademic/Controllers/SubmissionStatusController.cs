/*
 * Backs the submission status lookup of the academic workflow area through a page, a Kendo grid
 * data source, an add/edit form and its submit, a delete endpoint, and a client-cached JSON list.
 * Every action goes through the injected academic workflow service. When a response's IsSucceded
 * is false, ResponseFailedMessage from the base controller converts its message and status code
 * into the reply. Save and Delete return a Tuple that appears on the wire as Item1 (success) and
 * Item2 (message).
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using DALTATO.Integration.Services.Interfaces;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class SubmissionStatusController : BaseController
    {
        /// <summary>
        /// This single service instance comes from the constructor and is used by every data-backed
        /// action.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public SubmissionStatusController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        /// <summary>
        /// This is the only audited action; it returns the view with no model and no service call.
        /// </summary>
        [Audit, DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicSubmissionStatus_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The service supplies the full list; ToDataSourceResult then pages, sorts and filters
            // it in memory for the grid.
            var response = await _apiWorkFlowAcademicService.GetAcademicSubmissionStatus();
            // There is no try/catch here, so any exception thrown during the call escapes the
            // action.
            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            var result = response.Response.ToDataSourceResult(request);
            // MVC's Json result rejects GET unless AllowGet is given.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// With a null id the form starts blank for adding; with an id it is filled from the
        /// service for editing.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicSubmissionStatusModel();

            if (id != null)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicSubmissionStatus(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                // The service's record replaces the empty model.
                model = response.Response;
            }
            // A partial view answers Ajax requests, and a full view answers ordinary navigation.
            if (this.Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// SubmissionStatusCode decides the path. A code of 2 calls Edit with key 2, while a null
        /// code calls Add, regardless of the id the form was opened with.
        /// </summary>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicSubmissionStatusModel model)
        {
            // Being outside the try, this returns model-state errors with a false flag before any
            // service call.
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<Boolean, String>(false, GetModelError()));
            }
            try
            {
                if (model.SubmissionStatusCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicSubmissionStatus(model, model.SubmissionStatusCode);
                    return response.IsSucceded ? Json(new Tuple<Boolean, String>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicSubmissionStatus(model);
                    return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }

            catch (Exception e)
            {
                // An exception is logged with its full details; control then reaches the generic
                // error reply.
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Save  Submission Status Error");
            }
            // Because both branches return, this line runs only after an exception has been
            // caught.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));

        }

        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The record is removed by integer id; no model or validation is involved.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicSubmissionStatus(id);
                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception e)
            {
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Delete  Submission Status Error");
            }
            // A service-reported failure returns earlier through ResponseFailedMessage, so only an
            // exception leads here.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// With client-side caching for 60 seconds, the browser may show a list that predates the
        /// latest save or delete.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicSubmissionStatus()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicSubmissionStatus();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            // The list is sent whole, with no DataSourceResult shaping.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
