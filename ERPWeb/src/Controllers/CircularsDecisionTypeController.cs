/*
 * Manages circulars decision types with an index page, a Kendo grid read, a create/edit form, save
 * and delete POST actions, and a plain list endpoint. Like the decision controller, it sends every
 * operation to the injected workflow API service and reports outcomes as JSON with success and
 * message fields.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Controllers
{
    public class CircularsDecisionTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public CircularsDecisionTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionTypeRead })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionTypeRead })]
        public async Task<ActionResult> CircularsDecisionType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // A null Response becomes an empty list, so the grid gets zero rows instead of a null
            // collection.
            var response = (await _apiWorkFlowService.CircularsDecisionType_Read(search)).Response;
            if (response == null)
            {
                response = new System.Collections.Generic.List<CircularsDecisionTypeModel>();
            }
            return Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionTypeAdd })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDate = GetClientDateTime(DateTime.UtcNow);
            CircularsDecisionTypeModel response;
            // With an id the existing type is loaded for editing; otherwise a blank model is shown
            // for creation.
            if (id != null)
            {
                response = (await _apiWorkFlowService.GetCircularsDecisionType(id)).Response;
            }
            else
            {
                response = new CircularsDecisionTypeModel();
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(response);
            }

            return View(response);
        }
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionTypeSave })]
        public async Task<ActionResult> Save(CircularsDecisionTypeModel model)
        {
            try
            {
                // Invalid input is returned as a failure message built from the model errors,
                // before the API is called.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });

                }
                GetClientDateTime(DateTime.UtcNow);
                // A non-null CircularsDecisionTypeCode selects an edit of that record; a null code
                // selects an add.
                var apiResponse = model.CircularsDecisionTypeCode != null ? await _apiWorkFlowService.EditCircularsDecisionType(model, model.CircularsDecisionTypeCode) : await _apiWorkFlowService.AddCircularsDecisionType(model);
                // On failure the API's message and status code are forwarded to
                // ResponseFailedMessage.
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(apiResponse.Message, statusCode: apiResponse.StatusCode);

            }
            catch (Exception er)
            {
                // Exceptions are logged and then fall through to the generic error response below.
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Save Circulars Decision Type  Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The outcome of the removal is decided by the API; this action only maps
                // IsSucceded to the delete message or to the failure response.
                var apiResponse = await _apiWorkFlowService.RemoveCircularsDecisionType(id);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<ValidationMessageRes>(apiResponse.Message, statusCode: apiResponse.StatusCode);

            }
            catch (Exception er)
            {
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Delete Circulars Decision Type   Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// The response is cached in the browser for 60 seconds, so a type added or edited in that
        /// window may not appear to that client until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCircularsDecisionTypes()
        {
            // Unlike the grid read, the Response is serialized as returned, with no empty-list
            // substitution.
            var data =  (await _apiWorkFlowService.GetCircularsDecisionTypeList()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }


    }
}
