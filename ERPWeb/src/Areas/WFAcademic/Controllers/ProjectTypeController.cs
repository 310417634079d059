/*
 * Drives the academic project type screens, with IApiWFAcademicService doing all reading, adding,
 * editing and removing. The BLL.Base import lets the catch blocks call LogInterface by its short
 * name. Each action checks the service wrapper's IsSucceded and sends failures through the base
 * controller's ResponseFailedMessage. The POST Save picks edit or add from ProjectTypeCode, and
 * Delete removes by integer id.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ProjectTypeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public ProjectTypeController(
            IApiWFAcademicService apiWorkFlowAcademicService
            )
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicProjectType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // No grid parameters reach the service; the full list is returned and
            // ToDataSourceResult narrows it to the requested page, sort and filter.
            var response = await _apiWorkFlowAcademicService.GetAcademicProjectType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicProjectTypeModel model;

            // With an id the record is fetched, and a failed fetch returns the failure result in
            // place of the form; without one a new model gives an empty form.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicProjectType(id);
                
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new AcademicProjectTypeModel();
            }

            // AJAX callers receive only the partial view, others the full page.
            if (Request.IsAjaxRequest()) return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicProjectTypeModel model)
        {
            // If binding produced errors the service is never called; the else branch returns them
            // as JSON with success false.
            if (ModelState.IsValid)
            {
                try
                {
                    // ProjectTypeCode being set routes the model to edit under that code, and null
                    // routes it to add; both successes return SaveSuccess.
                    if (model.ProjectTypeCode != null)
                    {
                        var response = await _apiWorkFlowAcademicService.EditAcademicProjectType(model, model.ProjectTypeCode);
                        if (!response.IsSucceded)
                        {
                            return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                        }
                        return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                    }

                    var model1 = await _apiWorkFlowAcademicService.AddAcademicProjectType(model);
                    if (!model1.IsSucceded)
                    {
                        return ResponseFailedMessage<AcademicCommonRes>(model1.Message, model1.StatusCode);
                    }
                    return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                }
                catch (Exception exception)
                {
                    // Logged without rethrowing; control falls through to the GeneralError JSON at
                    // the end of the method.
                    LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error,
                        "Save Project Type Error");
                }
            }
            else
            {
                return Json(new { success = false, responseText = GetModelError() });
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var model = await _apiWorkFlowAcademicService.RemoveAcademicProjectType(id);
                // On a failed removal the service's message and status are returned; GeneralError
                // is reached only when an exception is caught.
                return model.IsSucceded
                    ? Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<AcademicCommonRes>(model.Message, model.StatusCode);
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Delete Project Type Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Client-side output caching lets the browser reuse this result for 60 seconds, so a list
        /// read through it may lag behind recent saves and deletes.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicProjectType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicProjectType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
