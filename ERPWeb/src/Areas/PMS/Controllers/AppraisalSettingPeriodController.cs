/*
 * Serves the screens for the periods of one appraisal setting: a partial index, a Kendo grid read,
 * a create/edit form and its post, delete, details, and a JSON period list. Every action forwards
 * to the injected performance-system service and reads its Response. The list reads replace a null
 * Response with an empty list. Write actions answer with a JSON object carrying success and
 * responseText. A failed service call goes through ResponseFailedMessage, while a thrown exception
 * is logged and turned into the GeneralError text. The GET Save builds the form model, and the
 * POST Save picks edit or add by whether AppraisalSettingPeriodCode is null.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.PMS.PerformanceSystem;
using DALTATO.Integration.Dto;
using Log = BLL.Base.LogInterface;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class AppraisalSettingPeriodController : BaseController
    {
        #region vars and ctor

        /// <summary>
        /// The controller's only dependency, set once in the constructor and shared by every
        /// action.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        public AppraisalSettingPeriodController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #endregion

        #region Index

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26080 })]

        [Audit]
        public ActionResult Index(int appraisalSettingCode) => PartialView("_Index", appraisalSettingCode);

        #endregion

        #region AppraisalSettingPeriod_Read

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26080 })]

        public async Task<ActionResult> AppraisalSettingPeriod_Read([DataSourceRequest] DataSourceRequest request, int appraisalSettingCode)
        {
            // IsSucceded is not checked here; a null Response from any cause is replaced by an
            // empty list on the next line.
            var appraisalSettingPeriodList = (await _apiService.AppraisalSettingPeriod_Read(appraisalSettingCode)).Response;
            if (appraisalSettingPeriodList == null) appraisalSettingPeriodList = new System.Collections.Generic.List<AppraisalSettingPeriodGridModel>();
            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // full list in memory; AllowGet is needed because this action is reached by GET.
            return Json(appraisalSettingPeriodList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26081, 26082 })]

        public async Task<ActionResult> Save(int? id, int appraisalSettingCode)
        {
            var model = new AppraisalSettingPeriodModel();

            // A null id means a new period. Otherwise the existing period is loaded, and the
            // action stops with the service's failure message if the call did not succeed.
            if (id != null)
            {
                var response = await _apiService.GetAppraisalSettingPeriodPeriod(id);

                if (!response.IsSucceded)
                    return ResponseFailedMessage(response.Message, response.StatusCode);

                model = response.Response;
            }
            else
            {
                model = new AppraisalSettingPeriodModel();
                // A new period gets its detail rows from the appraisal setting; this response's
                // success flag is not checked and its Response is assigned as is.
                var appraisalSettingOutofDetails = await _apiService.GetAppraisalSettingDetailsForSavePeriod(appraisalSettingCode);
                model.AppraisalSettingPeriodDetails = appraisalSettingOutofDetails.Response;
            }

            // Set after either branch, so the form always carries the setting code from the
            // request, replacing any value on a loaded period.
            model.AppraisalSettingCode = appraisalSettingCode;

            // An AJAX request gets the view without layout as a partial; a normal request gets the
            // full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);

        }
        #endregion

        #region Save

        /// <summary>
        /// Posting uses the same privileges 26081/26082 that open the form.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26081, 26082 })]
        public async Task<ActionResult> Save(AppraisalSettingPeriodModel model)
        {
            // Invalid input is answered in the same JSON shape, with GetModelError as text, before
            // any service call.
            if (!ModelState.IsValid)
                return Json(new { success = false, responseText = GetModelError() });

            // A service-reported failure returns through ResponseFailedMessage inside this block;
            // only a thrown exception reaches the catch and the log.
            try
            {
                // if code is null, this is a new period, else it's edit.
                if (model.AppraisalSettingPeriodCode != null)
                {
                    //EDIT existing period
                    var response = await _apiService.EditAppraisalSettingPeriod(model);
                    return response.IsSucceded ? Json(new { success = true, responseText = Resources.ValidationMessageRes.SaveSuccess })
                               : ResponseFailedMessage(response.Message, response.StatusCode);

                }
                else
                {
                    //ADD new period
                    var response = await _apiService.AddAppraisalSettingPeriod(model);
                    return response.IsSucceded ? Json(new { success = true, responseText = Resources.ValidationMessageRes.SaveSuccess })
                               : ResponseFailedMessage(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save Appraisal Setting Period Error");
            }
            // Reached only after an exception was caught, since both branches above return.
            return Json(new { success = false, responseText = Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26083 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.RemoveAppraisalSettingPeriod(id);
                return response.IsSucceded ? Json(new { success = true, responseText = Resources.ValidationMessageRes.DeleteSuccess })
                       : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Delete  Appraisal Setting Period Error");
            }
            return Json(new { success = false, responseText = Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Details 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26080 })]
        public async Task<ActionResult> Details(int id)
        {
            // Response goes to the view as is, without the empty fallback the list actions use.
            var model = (await _apiService.GetDetailsAppraisalSettingPeriod(id)).Response;

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }
        #endregion

        #region GetAppraisalSettingPeriodList
        /// <summary>
        /// The browser may reuse this JSON for 60 seconds per URL, so a period added within that
        /// window can be missing from a repeated request for the same appraisalSettingCode.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAppraisalSettingPeriodList(int appraisalSettingCode)
        {
            var getPeriodByAppraisalSettingCodeResponse = await _apiService.GetAppraisalSettingPeriodList(appraisalSettingCode);
            var periodList = getPeriodByAppraisalSettingCodeResponse.Response;
            // Keeps the reply a JSON array even when the service gives no list.
            if (periodList == null)
                periodList = new System.Collections.Generic.List<AppraisalSettingPeriodListModel>();
            return Json(periodList, JsonRequestBehavior.AllowGet);
        }
        #endregion


    }
}
