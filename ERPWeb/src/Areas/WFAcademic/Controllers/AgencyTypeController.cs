/*
 * Serves the admin screens for academic agency types, passing each action to the injected academic
 * workflow API service and mapping its WebApiResponse to JSON, a view, or a failure result. The
 * grid read loads the full type list and lets Kendo page and filter it in memory. The GET Save
 * prepares the form model for edit or add, and the POST Save sends it back as an edit or an add
 * depending on the code. Delete removes by id, and GetAcademicAgencyType returns the plain list
 * with a one-minute client cache.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.AcademicResources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class AgencyTypeController : BaseController
    {
        /// <summary>
        /// Assigned in the constructor and used by all actions; no other per-controller state
        /// exists.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public AgencyTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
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
        public async Task<ActionResult> AcademicAgencyType_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicAgencyType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            // Paging, sorting and filtering happen here on the complete list returned by the
            // service; for example, a page size of 20 on page 3 yields items 41 to 60.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel model;
            // With an id the stored type is loaded and a failed lookup stops the action; without
            // one a blank model is used for a new entry.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicAgencyType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                model = new Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel();
            }

            // Ajax requests receive only the partial markup, and ordinary requests receive the
            // full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel model)
        {
            // Model errors are returned as success false before anything reaches the service.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }

            try
            {
                // AgencyTypeCode decides the operation: a value updates that type, null adds a new
                // one. If the form omits the code on edit, the call becomes an add.
                if (model.AgencyTypeCode.HasValue)
                {
                    var editResponse = await _apiWorkFlowAcademicService.EditAcademicAgencyType(model, model.AgencyTypeCode);
                    return editResponse.IsSucceded ? Json(new
                    {
                        success = true,
                        Message = ValidationMessageRes.SaveSuccess
                    }) : ResponseFailedMessage<AcademicCommonRes>(editResponse.Message, editResponse.StatusCode);
                }

                var addResponse = await _apiWorkFlowAcademicService.AddAcademicAgencyType(model);
                return addResponse.IsSucceded ? Json(new
                {
                    success = true,
                    Message = ValidationMessageRes.SaveSuccess
                }) : ResponseFailedMessage<AcademicCommonRes>(addResponse.Message, addResponse.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception thrown by the service call is logged and ends in the general error
                // response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Agency Type Error");
            }

            // Only reached after the catch, because each branch of the try returns its own result.
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success gives the delete message, a failed response goes to
                // ResponseFailedMessage, and an exception is logged and handled below.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicAgencyType(id);
                return response.IsSucceded ? Json(new
                {
                    success = true,
                    Message = ValidationMessageRes.DeleteSuccess
                }) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Agency Type Error");
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The client may cache this result for 60 seconds, so recent saves can lag by up to a
        /// minute here.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicAgencyType()
        {
            WebApiResponse<System.Collections.Generic.IList<Models.WorkFlow.AcademicDto.AcademicAgencyTypeModel>> response = await _apiWorkFlowAcademicService.GetAcademicAgencyType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            // Sends the list as a plain array without the grid's DataSourceResult wrapper.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
