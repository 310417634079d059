/*
 * Runs the letter authority screen: an index page, a Kendo grid read endpoint, a create/edit form,
 * JSON save and delete actions, and a full-list lookup. Every data call goes through the injected
 * workflow API service. The form GET loads or creates a model and stamps its audit fields before
 * rendering. The form's POST chooses between edit and add by whether the key is set. Save and
 * delete turn the service's success flag and message into a { success, message } JSON object, and
 * return a general error when an exception is caught and logged.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class LetterAuthorityController : BaseController
    {
        /// <summary>
        /// This is the only dependency for data access in the controller, and it is assigned only
        /// in the constructor.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        public LetterAuthorityController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        [Audit()]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15256 })]
        // GET: WorkFlow/LetterAuthority
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// The quick search is passed to the service, and ToDataSourceResult then applies the
        /// grid's paging, sorting and filtering from the request to the returned list. AllowGet is
        /// required because ASP.NET MVC refuses JSON responses to GET requests by default.
        /// </summary>
        public async Task<ActionResult> LetterAuthority_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            var LetterAuthority = (await _apiWfService.GetLetterAuthority_Read(search)).Response; 
            return Json(LetterAuthority.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15257, 15258 })]
        public async Task<ActionResult> Save(int? id)
        {

            // With an id, the form is filled from the existing record; without one, it starts from
            // a blank model.
            Models.WorkFlow.LetterAuthorityModel LetterAuthorityModel;

            // This one timestamp is used for whichever pair of audit fields is stamped below.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            if (id.HasValue)
            {
                LetterAuthorityModel = (await _apiWfService.GetLetterAuthority(id: id.Value)).Response;
                // Only the modification fields are set on edit, so the creation audit values stay
                // as they were loaded.
                LetterAuthorityModel.Audit_ModifiedBy = CurrentUser.UserCode;
                LetterAuthorityModel.Audit_ModificationDate = clientDateTime;
            }
            else
            {
                LetterAuthorityModel = new Models.WorkFlow.LetterAuthorityModel();
                LetterAuthorityModel.Audit_CreatedBy = CurrentUser.UserCode;
                LetterAuthorityModel.Audit_CreationDate = clientDateTime;
            }

            

            // An Ajax request gets the partial view without layout, and a normal request gets the
            // full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(LetterAuthorityModel);
            }
            return View(LetterAuthorityModel);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15260 })]
        [HttpPost]
        public async Task<ActionResult> Save(Models.WorkFlow.LetterAuthorityModel LetterAuthority)
        {
            // Validation failures return before the try block, so they carry the model errors and
            // are never logged.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                bool IsSuccess;
                string message;

                // A non-null key means the record already exists. GetValueOrDefault is reached
                // only when the key has a value, so the id sent is that key.
                if (LetterAuthority.LetterAuthorityCode != null) //Edit
                {
                    var response = await _apiWfService.EditLetterAuthority(LetterAuthority, id: LetterAuthority.LetterAuthorityCode.GetValueOrDefault());
                    IsSuccess = response.IsSucceded;
                    message = response.Message;
                }
                else // Add
                {
                    var response = await _apiWfService.AddLetterAuthority(LetterAuthority);
                    IsSuccess = response.IsSucceded;
                    message = response.Message;
                }
                // A message from the service takes priority, and the resource text is used only
                // when that message is null or empty. For example, a failed add with an empty
                // message returns success false with SaveFailed.
                if (IsSuccess)
                {
                    IsSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else
                {
                    IsSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }
                return Json(new { success = IsSuccess, message = message });
            }
            catch (Exception ex)
            {

                // After logging, control leaves the catch and reaches the general error response
                // below, so the caller still gets JSON.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Letter Authority Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15259 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The result follows the same rule as Save: the service message if present,
                // otherwise DeleteSuccess or DeleteFailed.
                var response = await _apiWfService.RemoveLetterAuthority(id: id);
                var IsSuccess = response.IsSucceded;
                var message = response.Message;

                if (IsSuccess)
                {
                    IsSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    IsSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new { success = IsSuccess, message = message });
            }
            catch (Exception ex)
            {

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Letter Authority Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Unlike the grid read, this returns the service's whole list as plain JSON, with no
        /// DataSourceRequest applied.
        /// </summary>
        public async Task<JsonResult> GetLetterAuthority()
        {
            var LetterAuthority = (await _apiWfService.GetLetterAuthorities()).Response;
            return Json(LetterAuthority, JsonRequestBehavior.AllowGet);
        }
    }
}
