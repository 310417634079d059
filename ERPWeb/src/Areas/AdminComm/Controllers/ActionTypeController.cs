/*
 * Lists, creates, edits and deletes action types through the injected IApiAdminCommService. A
 * Kendo grid reads pages through ActionType_Read. Save has a GET form and a POST action, Delete
 * removes a single record, and GetActionTypes returns the full list for dropdowns. Edit and add
 * are told apart by whether an id or ActionTypeCode is present, and failures return the service's
 * message or, after an exception, a general error.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Common;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ActionTypeController : ERPWeb.Controllers.BaseController
    {
        #region page

        #region Private Fields

        /// <summary>
        /// Every remote call in this controller goes through this service, which the constructor
        /// assigns once.
        /// </summary>
        private readonly ERPWeb.Areas.AdminComm.IServices.IApiAdminCommService
            _apiService;

        #endregion Private Fields

        #region Constructors

        public ActionTypeController(ERPWeb.Areas.AdminComm.IServices.IApiAdminCommService
            adminCommService) => _apiService = adminCommService;


        #endregion Constructors

        #region Actions

        /// <summary>
        /// Only renders the page; the grid data comes from ActionType_Read.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int) global::Models.Base.AdminCommPrivileges.ActionTypesView
        })]
        [Audit]
        public ActionResult Index() => View();

        #endregion Actions

        #region Methods

        public async Task<ActionResult> ActionType_Read(
            [DataSourceRequest]
             DataSourceRequest request)
        {
            // The Kendo request is converted to a paging request, and the paged result is
            // converted back into grid data.
            var response = (await _apiService.GetAllActionTypesSearch(ConvertDataSourceRequestToPagingRequest(request))).Response;
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // The privilege depends on the id, edit when one is given and add otherwise, so it is
            // checked here instead of through an attribute.
            var requiredPrivilege = id.HasValue ? global::Models.Base.AdminCommPrivileges.ActionTypesEdit :
                global::Models.Base.AdminCommPrivileges.ActionTypesAdd;
            if (!CheckAuthorization((int)requiredPrivilege))
            {
                return View(UnAuthorized);
            }

            global::Models.AdminComm.ActionTypeModel actionType;

            // An id loads the existing action type; without one, the form starts from a blank
            // model.
            if (id != null)
            {
                var actionTypeResponse = await _apiService.GetActionTypeById(id.Value);
                actionType = actionTypeResponse.Response;
            }
            else
            {
                actionType = new global::Models.AdminComm.ActionTypeModel();
            }

            // Ajax requests get a partial view, for example for a dialog, and other requests get
            // the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(actionType);
            }

            return View(actionType);
        }

        /// <summary>
        /// A single ActionTypesSave privilege guards this action for both edit and add.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int) global::Models.Base.AdminCommPrivileges.ActionTypesSave
        })]
        public async Task<ActionResult> Save(global::Models.AdminComm.ActionTypeModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { Success = false, Message = GetModelError() });
            try
            {
                // A non-null ActionTypeCode means editing; the code is passed both inside the
                // model and as a separate argument.
                if (model.ActionTypeCode != null)
                {
                    var response = await _apiService.EditActionType(model, model.ActionTypeCode.Value);
                    return response.IsSucceded ? Json(new
                    {
                        Success = true,
                        Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess
                    }) : ResponseFailedMessage(response.Message, response.StatusCode);
                }
                else
                {
                    // A new record is sent with ActionTypeCode 0 instead of null before
                    // AddActionType is called.
                    model.ActionTypeCode = 0;
                    var response = await _apiService.AddActionType(model);
                    return response.IsSucceded ? Json(new
                    {
                        Success = true,
                        Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess
                    }) : ResponseFailedMessage(response.Message, response.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Action Type Error");
            }

            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int) global::Models.Base.AdminCommPrivileges.ActionTypesDelete
        })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                // Success returns DeleteSuccess; a service failure returns its own message and
                // status code through ResponseFailedMessage.
                var response = await _apiService.DeleteActionType(id);

                return response.IsSucceded ? Json(new
                {
                    Success = true,
                    Message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess
                }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete  Action Type  Error");
            }

            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for up to 60 seconds, so an action type that was
        /// just added or deleted can be missing or still shown until the cache expires.
        /// </summary>
        [System.Web.Mvc.OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetActionTypes()
        {
            // Returns the full list without paging, for dropdowns, exactly as the service returns
            // it.
            var actionTypes = (await _apiService.GetActionTypesList()).Response;

            return Json(actionTypes, JsonRequestBehavior.AllowGet);
        }

        #endregion Methods
        #endregion Page   
    }
}
