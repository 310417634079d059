/*
 * Maintains the list of scholarship types through the workflow service: a grid read, a form for
 * adding or editing one type, save and delete posts, and a plain JSON list for other pages. Each
 * action relays one service call and maps a failed response to ResponseFailedMessage with the
 * service's message and status code. The save and delete posts also catch exceptions, log them and
 * answer with a general-error JSON. Whether a save adds or edits depends on whether the posted
 * model carries a ScholarshipTypeCode.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ScholarshipTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// The parameter name differs, but it is stored as the single workflow service that every
        /// action uses.
        /// </summary>
        public ScholarshipTypeController(IApiWorkFlowService apiWorkFlowAcademicService)
        {
            _apiWorkFlowService = apiWorkFlowAcademicService;
        }

        #region Template Configurations

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { Models.Base.SecurityPrivilegeIDs.ScholarshipTypes })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> ScholarshipType_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiWorkFlowService.GetScholarshipType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
            }
            // The whole list is fetched, then Kendo's ToDataSourceResult applies the grid's
            // paging, sorting and filtering in memory.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { Models.Base.SecurityPrivilegeIDs.AddScholarshipType, Models.Base.SecurityPrivilegeIDs.EditScholarshipTypes })]
        public async Task<ActionResult> Save(int? id)
        {
            ScholarshipTypeModel model;
            // With an id, the existing type is loaded for editing. Without one, an empty model
            // opens the add form.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowService.GetScholarshipType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new ScholarshipTypeModel();
            }

            // Ajax requests get only the partial form, and other requests get the full page around
            // the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15032 })]
        public async Task<ActionResult> Save(ScholarshipTypeModel model)
        {
            // Validation errors are returned as JSON with state false, and the service is not
            // called.
            if (!ModelState.IsValid)
            {
                return Json(new { state = false, msg = GetModelError() });
            }


            try
            {
                // A non-null code means the type already exists, so it is edited under that code.
                // Otherwise it is added as new.
                if (model.ScholarshipTypeCode != null)
                {
                    var response = await _apiWorkFlowService.EditScholarshipType(model, model.ScholarshipTypeCode);
                    return response.IsSucceded ? Json(new { state = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);

                }
                else
                {
                    var response = await _apiWorkFlowService.AddScholarshipType(model);
                    return response.IsSucceded ? Json(new { state = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);

                }

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Scholarship Type Error");
            }
            // Reached only when the service call throws, because both branches above return their
            // own result.
            return Json(new { state = false, msg = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { Models.Base.SecurityPrivilegeIDs.DeleteScholarshipType })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed response is passed to ResponseFailedMessage, and success returns the
                // delete message with state true.
                var response = await _apiWorkFlowService.RemoveScholarshipType(id);
                return response.IsSucceded ? Json(new { state = true, msg = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Scholarship Type Error");
            }

            // Reached only after an exception, which is logged above.
            return Json(new { state = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The list is cached on the client for 60 seconds, so a type added or changed in that
        /// window may not show for the caller until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetScholarshipType()
        {
            var response = await _apiWorkFlowService.GetScholarshipType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
            }
            // Unlike ScholarshipType_Read, this returns the raw list with no Kendo wrapping or
            // paging.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
