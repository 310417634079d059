/*
 * Serves the health certificate type screens: a list page, a paged grid read, a form that creates
 * or edits one record, deletion, and a short-cached lookup list. Each action hands its work to the
 * injected workflow service and turns the service response into a view or JSON. No state is kept
 * between requests beyond the service reference. Grid reads turn Kendo paging into the service's
 * paging request and back again. Saves choose add or edit by whether the posted model already has
 * a code, and service failures come back as JSON with Success false and the service's message.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Personal.Controllers;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class HealthCertificateTypeController : BaseController
    {
        #region Fields

        /// <summary>
        /// Workflow API client supplied through the constructor; every action except Index goes
        /// through it, and it is never reassigned.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        #endregion

        #region Constructors
        public HealthCertificateTypeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }

        #endregion

        #region Action Methods
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.HealthCertificateTypeList })]
        public ActionResult Index()
        {

            return View();
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.HealthCertificateTypeList })]
        public async Task<ActionResult> HealthCertificateTypes_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging, sorting and filtering request is copied onto the search model, so
            // the service gets a single object holding both the search and the paging.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null Response is replaced by an empty paging result, so the steps below still have
            // a result object to work on.
            var list = (await this._apiWfService.HealthCertificateType_Read(search)).Response ??
            new DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.HealthCertificateTypeModel>();
            // Rows can only be edited by users whose IsDALTATO flag is set. For everyone else the
            // grid shows them read-only.
            list.Items.ForEach(item => item.IsEditable = CurrentUser.IsDALTATO);
            return Json(ConvertPagingResultToDataSourceResult(list), JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region Action Methods Save Prallels
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.AddHealthCertificateType, (int)Security.SecurityPrivilege.EditHealthCertificateType })]
        public async Task<ActionResult> Save(int? id)
        {

            // With an id, the existing record is loaded for editing. Without one, a blank model is
            // used for creating. The same model then feeds either the partial or the full view.
            var model = id.HasValue ? (await this._apiWfService.GetHealthCertificateType(id.Value)).Response : new Models.WorkFlow.HealthCertificateTypeModel();

            // Ajax requests get only the partial markup, while direct navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.AddHealthCertificateType, (int)Security.SecurityPrivilege.EditHealthCertificateType })]
        public async Task<ActionResult> Save(Models.WorkFlow.HealthCertificateTypeModel model)
        {
            // An invalid posted form is answered with the model errors as JSON before any service
            // call, so nothing reaches the API.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }

            // A null code means the record is new. A posted model with HealthCertificateTypeCode 5
            // is sent as an edit of record 5, while a model with no code is added.
            var response = model.HealthCertificateTypeCode == null
                   ? await this._apiWfService.AddHealthCertificateType(model)
                   : await this._apiWfService.EditHealthCertificateType(model, model.HealthCertificateTypeCode.Value);

            if (!response.IsSucceded)
                return Json(new { Success = false, Message = response.Message });

            return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.DeleteHealthCertificateType })]
        public async Task<ActionResult> Delete(int id)
        {
            // Failed responses that do not throw return the service's message and status code. An
            // exception is logged with its full text, and the user gets the general error message
            // instead.
            try
            {
                var response = await this._apiWfService.RemoveHealthCertificateType(id);
                if (!response.IsSucceded)
                {
                    return
                        ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(
                            response.Message,
                            response.StatusCode);
                }

                return Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Health Certificate Type Error");
                return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
            }
        }
        #endregion


        /// <summary>
        /// The browser may reuse this response for up to 60 seconds, so a type added or changed
        /// within that time may not show up until the cached copy expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetHealthCertificateTypeList()
        {
            var response = await this._apiWfService.GetHealthCertificateTypeList();

            // On failure, the service's message and status code go through ResponseFailedMessage.
            // On success, the raw list is returned as JSON that GET requests may read.
            return !response.IsSucceded
                ? ResponseFailedMessage<Models.WorkFlow.HealthCertificateTypeListModel>(response.Message, response.StatusCode)
                : Json(response.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
