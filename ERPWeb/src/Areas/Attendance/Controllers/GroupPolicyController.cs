/*
 * Serves the group policy screens: an index view, a Kendo grid data source, a create/edit form,
 * save and delete endpoints, and two plain JSON lookups. Each action except Index calls the
 * injected IPolicyService and checks IsSucceded on its response. When a call fails, the action
 * returns ResponseFailedMessage built from the service's message and status code. Save is split
 * into two actions. The GET loads or creates the model for the form, and the POST picks edit or
 * add by whether GroupPolicyCode is set. The POST Save and Delete log thrown exceptions and answer
 * with a generic error JSON instead of letting them propagate.
 */
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance.Policy;
using Models.Base.Resources;
using Models.Attendance.Resources;

using BLL.Base;

using System;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.Attendance.Controllers
{
    public class GroupPolicyController : BaseController
    {
        #region Attributes

        /// <summary>
        /// Set once by the constructor and shared by every data action; the controller keeps no
        /// other state.
        /// </summary>
        private readonly IPolicyService _policyService;

        #endregion Attributes

        #region Constructors

        public GroupPolicyController(IPolicyService policyService)
        {
            _policyService = policyService;
        }

        #endregion Constructors

        #region ActionResults

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13055 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Loads the whole group policy list from the service, then ToDataSourceResult applies the
        /// grid's paging, sorting and filtering from request; AllowGet is needed because MVC
        /// refuses to return JSON to a GET by default.
        /// </summary>
        public async Task<ActionResult> GroupPolicy_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _policyService.GetGroupPolicy();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13056, 13057 })]
        public async Task<ActionResult> Save(int? id)
        {
            GroupPolicyModel model;
            // A null id means a new record, so an empty GroupPolicyModel is built without calling
            // the service; with an id, a failed lookup returns early before any view is rendered.
            if (id != null)
            {
                var response = await _policyService.GetGroupPolicy(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                model = new GroupPolicyModel();
            }

            // Requests sent with the X-Requested-With header get only the partial form for
            // embedding in the calling page; other requests get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13059 })]
        public async Task<ActionResult> Save(GroupPolicyModel model)
        {
            // Binding or validation errors stop here, before the service is called, and go back as
            // JSON with success false.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // GroupPolicyCode doubles as the edit/add switch: any value, including 0, is sent
                // to EditGroupPolicy as the key, and only null goes to AddGroupPolicy.
                if (model.GroupPolicyCode.HasValue)
                {
                    var response = await _policyService.EditGroupPolicy(model, model.GroupPolicyCode);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _policyService.AddGroupPolicy(model);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception e)
            {
                // Only thrown exceptions reach here, because a response with IsSucceded false has
                // already returned inside the try; after logging, control falls through to the
                // generic error reply below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Group Policy Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13058 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id is passed straight to the service, which decides whether the delete
                // succeeds and reports it through IsSucceded.
                var response = await _policyService.RemoveGroupPolicy(id);

                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Group Policy Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Forwards policyTypeCode to the service and returns its result as plain JSON, without the
        /// Kendo data source envelope used by GroupPolicy_Read.
        /// </summary>
        public async Task<ActionResult> GetPolicyByType(int policyTypeCode)
        {
            var response = await _policyService.GetPolicyByType(policyTypeCode);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same service call as GroupPolicy_Read, but the full list is returned as raw JSON with no
        /// paging, sorting or filtering applied.
        /// </summary>
        public async Task<ActionResult> GetGroupPolicy()
        {
            var response = await _policyService.GetGroupPolicy();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion ActionResults
    }
}
