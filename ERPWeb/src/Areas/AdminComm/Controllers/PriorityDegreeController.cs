/*
 * Manages priority degree records for the admin area by passing grid, form and delete requests to
 * an injected admin API service. Index renders the page with the duration types in the ViewBag.
 * The read action turns a Kendo grid request into a paging request and wraps the returned page in
 * a DataSourceResult. The GET Save loads an existing record by id, or starts a blank one. The POST
 * Save then chooses between edit and add. API failures are passed back through
 * ResponseFailedMessage, while thrown exceptions are logged and answered with a general error
 * message.
 */
using BLL.Base;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base.Resources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class PriorityDegreeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiAdminCommService _apiService;
        public PriorityDegreeController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 2008 })]
        [Audit]
        public ActionResult Index()
        {

            ViewBag.DurationTypes = CommonHelper.GetDurationTypes();
            return View();
        }
        public async Task<ActionResult> PriorityDegree_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiService.GetPriorityDegrees(ConvertDataSourceRequestToPagingRequest(request));
            var actions = response.Response;
            // Total is taken from the API's Count rather than from the page's item count, so the
            // grid can page across the full result set.
            var dsResult = new DataSourceResult { Data = actions.Items, Total = actions.Count };
            return Json(dsResult, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 2009, 2010 })]
        public async Task<ActionResult> Save(int? id)
        {
            PriorityDegreeModel model;
            if (id != null)
            {
                var resp = await _apiService.GetPriorityById(id.Value);
                // If the lookup fails, the API's own message and status code are returned before
                // any view is built.
                if (!resp.IsSucceded) return ResponseFailedMessage(resp.Message, resp.StatusCode);

                model = resp.Response;
            }
            else
            {
                model = new PriorityDegreeModel();
            }

            // AJAX callers get the form rendered without the layout, while a normal navigation
            // gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 2012 })]
        public async Task<ActionResult> Save(PriorityDegreeModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { Success = false, Message = GetModelError() });

            try
            {
                // A non-null PriorityDegreeCode marks an existing record to edit, and the code is
                // also passed as the key. A null code means a new record.
                if (model.PriorityDegreeCode != null)
                {
                    var response = await _apiService.EditPriorityDegree(model, model.PriorityDegreeCode.Value);
                    return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
                }
                else
                {
                    // A new record is sent to the add call with code 0 rather than null.
                    model.PriorityDegreeCode = 0;
                    var response = await _apiService.AddPriorityDegree(model);
                    return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so control falls through to the
                // general error response below.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Priority Degree Error", false);
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 2011 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.DeletePriorityDegree(id);
                return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Delete  Priority Degree  Error", false);
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this list for up to 60 seconds, so recent saves or deletes may not
        /// show in it until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPriorityDegrees()
        {
            var priorityDegrees = await _apiService.GetPriorityDegrees();
            var actions = priorityDegrees.Response;
            // The service's Response is serialized as is, without the DataSourceResult wrapper
            // used by the grid read.
            return Json(actions, JsonRequestBehavior.AllowGet);
        }

    }
}
