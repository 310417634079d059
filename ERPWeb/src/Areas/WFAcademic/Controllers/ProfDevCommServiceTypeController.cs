/*
 * Provides the maintenance actions for professional development and community service types. It
 * relays each operation to IApiWFAcademicService and shapes the returned wrapper into a view or
 * JSON reply. A wrapper whose IsSucceded is false is turned into ResponseFailedMessage with its
 * Message and StatusCode. Service exceptions in Save and Delete are logged and answered with a
 * generic error. The form is fetched by id through the GET Save and posted back to the POST Save.
 */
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
    public class ProfDevCommServiceTypeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public ProfDevCommServiceTypeController(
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
        public async Task<ActionResult> AcademicProfDevCommServiceType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The whole list is fetched without the grid's request, and ToDataSourceResult below
            // then applies the grid's page, sort and filter settings to it.
            var response = await _apiWorkFlowAcademicService.GetAcademicProfDevCommServiceType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicProfDevCommServiceTypeModel model;

            // Only a supplied id triggers a lookup, and a failed lookup ends the action with the
            // failure result. A missing id yields a fresh model, so the same form serves adding.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicProfDevCommServiceType(id);
                
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new AcademicProfDevCommServiceTypeModel();
            }

            // An AJAX request is answered with the partial view alone; a normal request with the
            // full view.
            if (Request.IsAjaxRequest()) return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicProfDevCommServiceTypeModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // ProfessionalDevelopmentCommunityServiceTypeCode decides the path: non-null
                    // is treated as an existing record and edited under that code, null as a new
                    // one to add.
                    if (model.ProfessionalDevelopmentCommunityServiceTypeCode != null)
                    {
                        var response = await _apiWorkFlowAcademicService.EditAcademicProfDevCommServiceType(model,
                            model.ProfessionalDevelopmentCommunityServiceTypeCode);
                        if (!response.IsSucceded)
                        {
                            return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                        }
                        return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                    }

                    var model1 = await _apiWorkFlowAcademicService.AddAcademicProfDevCommServiceType(model);
                    if (!model1.IsSucceded)
                    {
                        return ResponseFailedMessage<AcademicCommonRes>(model1.Message, model1.StatusCode);
                    }
                    return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                }
                catch (Exception exception)
                {
                    // Exceptions, including any thrown while building the failure reply, are
                    // logged here and not rethrown; the method then ends with the GeneralError
                    // JSON.
                    BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Professional Development Community Service Type Error");
                }
            }
            else
            {
                // Model binding errors are returned with success false before any service call.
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
                var model = await _apiWorkFlowAcademicService.RemoveAcademicProfDevCommServiceType(id);
                // Success sends DeleteSuccess; a service failure sends its own message and status;
                // an exception falls to the catch.
                return model.IsSucceded
                    ? Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<AcademicCommonRes>(model.Message, model.StatusCode);
            }
            catch (Exception exception)
            {
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Professional Development Community Service Type Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Cached on the client for 60 seconds, so repeated calls in that window may be served by
        /// the browser without reaching this action or the service.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicProfDevCommServiceType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicProfDevCommServiceType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
