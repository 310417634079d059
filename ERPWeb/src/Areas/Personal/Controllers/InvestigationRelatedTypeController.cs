/*
 * Runs the admin screens for investigation related types. Grid reads, form loading, add, edit and
 * delete all go through the injected personal API service. Service responses become either partial
 * views or JSON objects carrying success and message fields. Save (GET) opens an empty model when
 * no id is given and otherwise fetches the record. Save (POST) chooses edit or add by
 * InvestigationRelatedCode, gives the "priorityExist" failure its own resource message, and logs
 * any exception before replying with a general error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;

namespace ERPWeb.Areas.Personal.Controllers
{
    #region InvestigationRelatedType

    public class InvestigationRelatedTypeController : BaseController
    {
        /// <summary>
        /// Assigned once in the constructor; it is the only data access used by the actions below.
        /// </summary>
        readonly IApiPersonalService _apiPersonlaService;
        public InvestigationRelatedTypeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        #region Config

        /// <summary>
        /// Audited and restricted to the InvestigationRelatedType privilege; returns the default
        /// view with no model.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.InvestigationRelatedType })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion
        #region InvestigationRelatedType_Read

        /// <summary>
        /// Converts the Kendo grid request into the service's paging request and carries it inside
        /// the search model.
        /// </summary>
        public async Task<ActionResult> InvestigationRelatedType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiPersonlaService.InvestigationRelatedType_Read(searchModel);

            var result = apiResult.Response;

            // A null page is swapped for an empty PagingResult, so the grid still gets a
            // well-formed empty result.
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<InvestigationRelatedTypeModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Save

        /// <summary>
        /// Allowed with either the edit or the new privilege, because one action serves both forms.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.InvestigationRelatedType_Edit, (int)Privileges.InvestigationRelatedType_New })]
        public async Task<ActionResult> Save(int? id)
        {
            // No id opens an empty model for entry.
            if (id == null)
            {
                return PartialView(new InvestigationRelatedTypeModel());
            }
            var apiResult = await _apiPersonlaService.GetInvestigationRelatedType(id);
            // A failed fetch sends back the service's message and status code rather than the
            // form.
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

            return PartialView(apiResult.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.InvestigationRelatedType_Edit, (int)Privileges.InvestigationRelatedType_New })]
        public async Task<ActionResult> Save(InvestigationRelatedTypeModel model)
        {
            try
            {
                // Model validation errors are returned at once, before the service is touched.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime? clientDateTime = GetClientDateTime(DateTime.UtcNow);

                DALTATO.Integration.Dto.WebApiResponse<InvestigationRelatedTypeModel> apiResult;
                // A non-null InvestigationRelatedCode means update: a code of 7 calls
                // EditInvestigationRelatedType(model, 7), and a missing code calls
                // AddInvestigationRelatedType(model).
                if (model.InvestigationRelatedCode != null)
                {
                    apiResult = await _apiPersonlaService.EditInvestigationRelatedType(model, model.InvestigationRelatedCode);
                }
                else
                {
                    apiResult = await _apiPersonlaService.AddInvestigationRelatedType(model);
                }
                // The "priorityExist" failure is tested before the generic failure branch and is
                // translated through CommonRes into a success false reply.
                if (!apiResult.IsSucceded && apiResult.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(apiResult.Message) }, JsonRequestBehavior.AllowGet);
                }
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // Each path in the try returns, so the general-error reply below runs only after
                // this exception is logged.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Save InvestigationRelatedType  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion
        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.InvestigationRelatedType_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id is sent to the service unchanged; a failed removal is reported through
                // OrganizationCategoryRes resources.
                var apiResult = await _apiPersonlaService.RemoveInvestigationRelatedType(id);
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<OrganizationCategoryRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Delete InvestigationRelatedType   Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        #endregion

        /// <summary>
        /// The browser may serve this list from its cache for 60 seconds, so recent saves or
        /// deletes may not appear until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetInvestigationRelatedType()
        {
            // Returns the service's full list as JSON, with no paging applied.
            var apiResult = await _apiPersonlaService.GetInvestigationRelatedTypeList();
            IList<InvestigationRelatedTypeModel> lst = apiResult.Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

    }
    #endregion


}
