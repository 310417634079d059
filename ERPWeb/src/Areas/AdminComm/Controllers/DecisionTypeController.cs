/*
 * Manages the list of decision types: an index page with a Kendo grid, a paged read action, a
 * shared add and edit form, save and delete. Every data operation goes through the injected
 * admin-comm API service. Results come back as views, as Kendo grid data converted from the API's
 * paging result, or as JSON with success and message fields. When the API reports failure, its
 * message and status code go to ResponseFailedMessage. Exceptions in save and delete are logged
 * and answered with a general error message.
 */
namespace ERPWeb.Areas.AdminComm.Controllers
{
    using BLL.Base;
    using ERPWeb.Areas.AdminComm.IServices;
    using ERPWeb.Controllers;
    using Kendo.Mvc.UI;
    using Models.AdminComm;
    using Models.Base;
    using Models.Base.Resources;
    using System;
    using System.Threading.Tasks;
    using System.Web.Mvc;

    public class DecisionTypeController : BaseController
    {
        #region Fields
        private readonly IApiAdminCommService _apiService;
        #endregion

        #region Constructor
        public DecisionTypeController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        #endregion

        #region Actions Request
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.DecisionType })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Grid paging, sorting and filtering are passed to the API, which returns one page and the
        /// total count used by the grid pager.
        /// </summary>
        public async Task<ActionResult> DecisionType_Read([DataSourceRequest] DataSourceRequest request)
        {
            var apiResult = await _apiService.GetDecisionTypes(ConvertDataSourceRequestToPagingRequest(request));
            var result = apiResult.Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Either the add or the edit privilege opens the form. With an id the type is loaded, and
        /// a failed load returns the API's failure; without an id a blank model is used.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.DecisionTypeAdd, (int)AdminCommPrivileges.DecisionTypeEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            DecisionTypeModel model;
            if (id != null)
            {
                var apiResult = await _apiService.GetDecisionTypeById(id.Value);
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                model = apiResult.Response!;
            }
            else
            {
                model = new DecisionTypeModel();
            }

            // Ajax requests get the partial form; other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.DecisionTypeSave })]
        public async Task<ActionResult> Save(DecisionTypeModel model)
        {
            // Invalid input is reported before any API call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A null DecisionTypeCode means a new type, sent with key 0; any other value edits
                // the type with that code.
                if (model.DecisionTypeCode != null)
                {
                    var decisionTypeCode = model.DecisionTypeCode!.Value;
                    var apiResult = await _apiService.EditDecisionType(model, decisionTypeCode);

                    return apiResult.IsSucceded
                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }
                model.DecisionTypeCode = 0;
                var apiResultAdd = await _apiService.AddDecisionType(model);
                return apiResultAdd.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage(apiResultAdd.Message, apiResultAdd.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Decision Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.DecisionTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            // An API failure returns its own message and status. An exception is logged and falls
            // through to the general error reply.
            try
            {
                var apiResult = await _apiService.DeleteDecisionType(id);
                if (apiResult.IsSucceded)
                    return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
                return ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Decision Type  Error");
            }


            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
