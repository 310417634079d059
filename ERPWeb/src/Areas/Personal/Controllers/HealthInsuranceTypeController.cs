/*
 * Runs the admin screens for health insurance types. A Kendo grid loads paged rows, a partial form
 * handles new and existing records, and posts add, edit or delete a record, all through the
 * injected personal API service. Save (GET) puts the family options from CommonHelper into ViewBag
 * before choosing between an empty model and one fetched by id. Save (POST) routes to add or edit
 * by HealthInsuranceTypeCode and maps the service outcome to JSON. Delete tests the delete
 * privilege through CommonHelper as well as through its attribute before calling the service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;

namespace ERPWeb.Areas.Personal.Controllers
{
    #region HealthInsuranceType

    public class HealthInsuranceTypeController : BaseController
    {
        /// <summary>
        /// Filled by the constructor; every action that reads or changes data calls through this
        /// service.
        /// </summary>
        readonly IApiPersonalService _apiPersonlaService;
        public HealthInsuranceTypeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        #region Config

        /// <summary>
        /// Audited and gated by the HealthInsuranceType privilege; returns the default view with no
        /// model.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.HealthInsuranceType })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion
        #region HealthInsuranceType_Read

        /// <summary>
        /// The grid's paging request is converted and stored in the search model, so the filter and
        /// the page settings reach the service together.
        /// </summary>
        public async Task<ActionResult> HealthInsuranceType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiPersonlaService.HealthInsuranceType_Read(searchModel);

            var result = apiResult.Response;

            // A null response is replaced by an empty page, so the grid receives zero rows rather
            // than null.
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<HealthInsuranceTypeModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.HealthInsuranceType_Edit, (int)Privileges.HealthInsuranceType_New })]
        public async Task<ActionResult> Save(int? id)
        {
            // The family list is set before the id check, so both the new form and the edit form
            // have its options.
            var familyList = CommonHelper.GetHealthInsuranceTypeFamily();
            ViewBag.healthInsuranceTypeFamily = familyList;
            if (id == null)
            {
                // A new record opens as an empty model; no serial or other value is fetched first.
                return PartialView(new HealthInsuranceTypeModel());
            }
            var apiResult = await _apiPersonlaService.GetHealthInsuranceType(id);
            // A failed lookup is returned through ResponseFailedMessage with the service's message
            // and status code.
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

            return PartialView(apiResult.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.HealthInsuranceType_Edit, (int)Privileges.HealthInsuranceType_New })]
        public async Task<ActionResult> Save(HealthInsuranceTypeModel model)
        {
            try
            {
                // An invalid model returns its errors before any service call, so nothing is
                // stored.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime? clientDateTime = GetClientDateTime(DateTime.UtcNow);

                DALTATO.Integration.Dto.WebApiResponse<HealthInsuranceTypeModel> apiResult;
                // HealthInsuranceTypeCode chooses the call: a code of 3 calls
                // EditHealthInsuranceType(model, 3), and a null code calls
                // AddHealthInsuranceType(model).
                if (model.HealthInsuranceTypeCode != null)
                {
                    apiResult = await _apiPersonlaService.EditHealthInsuranceType(model, model.HealthInsuranceTypeCode);
                }
                else
                {
                    apiResult = await _apiPersonlaService.AddHealthInsuranceType(model);
                }
                // "priorityExist" is matched first and shown as a CommonRes resource message; any
                // other failure goes to ResponseFailedMessage with its status code.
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
                // Logs the exception as an error; execution then continues to the general-error
                // JSON, which the try block never reaches because each of its paths returns.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Save Health Insurance Type  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion
        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.HealthInsuranceType_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            // When CommonHelper.CheckAuthorization returns false for the delete privilege, the
            // view named by UnAuthorized is rendered and the service is not called.
            if (!CommonHelper.CheckAuthorization((int)Privileges.HealthInsuranceType_Delete))
                return View(UnAuthorized);
            try
            {
                var apiResult = await _apiPersonlaService.RemoveHealthInsuranceType(id);
                // The service's failure message is resolved through OrganizationCategoryRes
                // resources.
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<OrganizationCategoryRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Delete Health Insurance Type   Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        #endregion

        /// <summary>
        /// Cached in the browser for 60 seconds, so saves or deletes in that time may not show up
        /// in this list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetHealthInsuranceType()
        {
            // Sends the service's full list as JSON, without paging.
            var apiResult = await _apiPersonlaService.GetHealthInsuranceTypeList();
            IList<HealthInsuranceTypeModel> lst = apiResult.Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

    }
    #endregion


}
