/*
 * Handles the come-late attendance policy with the same set of actions and flow as the come-early
 * controller: index, grid feed, form, save and delete through IPolicyService. The form model is
 * loaded for an existing id or built with the ComeLate type and the first attendance period
 * selected. It is always returned as a partial view. On save, the three period selection flags set
 * Policy.SplitShiftsCount and the delay settings of unused periods are cleared. The edit or add
 * call is then chosen by PolicyCode.
 */
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance.Policy;
using Models.Base.Resources;

using BLL.Base;

using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Attendance.Resources;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class PolicyComeLateController : BaseController
    {
        #region Attributes

        /// <summary>
        /// Set once by the constructor and shared by every data action.
        /// </summary>
        private readonly IPolicyService _policyService;

        #endregion Attributes

        #region Constructors

        public PolicyComeLateController(IPolicyService policyService)
        {
            _policyService = policyService;
        }

        #endregion Constructors

        #region ActionResults

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13021 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> PolicyComeLate_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _policyService.GetPolicyComeLate();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }

            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // list from the service, and AllowGet permits the JSON reply on a GET.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13022, 13023 })]
        public async Task<ActionResult> Save(int? id)
        {
            PolicyComeLateModel model;
            if (id != null)
            {
                var response = await _policyService.GetPolicyComeLate(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
                // Passes the stored shift count to SetSelectedProps so the Select...TimeAttendance
                // flags read by the POST action are filled in before rendering.
                model.SetSelectedProps(model.Policy.SplitShiftsCount);
            }
            else
            {
                // The nested initializer Policy = { ... } assigns into the Policy object the
                // constructor already created rather than making a new one, so it throws if that
                // property is null after construction.
                model = new PolicyComeLateModel() { Policy = { PolicyTypeCode = (byte)PolicyType.ComeLate } };
                model.SelectFirstTimeAttendance = true;
            }

            // There is no IsAjaxRequest check here, so both new and existing forms are always
            // rendered as a partial view.
            return PartialView(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13025 })]
        public async Task<ActionResult> Save(PolicyComeLateModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            // The checks run from third to first so the largest selected period count wins; for
            // example, First and Second both set gives 2 and clears only the third period. With no
            // flag set, SplitShiftsCount is left as posted.
            if (model.SelectThirdTimeAttendance)
            {
                model.Policy.SplitShiftsCount = 3;
            }
            else if (model.SelectSecondTimeAttendance)
            {
                model.Policy.SplitShiftsCount = 2;
                // The third-period delay allowance, deduction options and maximum are reset so
                // values posted for an unused period are not stored.
                model.ThirdAllowedDelayTime = null;
                model.ThirdIsAfterAllowedDelay = false;
                model.ThirdIsDeductedFromOverTime = false;
                model.ThirdMaximumAllowanceDeducted = null;
            }
            else if (model.SelectFirstTimeAttendance)
            {
                // For a single period, the second- and third-period settings are both reset.
                model.Policy.SplitShiftsCount = 1;
                model.SecondAllowedDelayTime = null;
                model.SecondIsAfterAllowedDelay = false;
                model.SecondIsDeductedFromOverTime = false;
                model.SecondMaximumAllowanceDeducted = null;
                model.ThirdAllowedDelayTime = null;
                model.ThirdIsAfterAllowedDelay = false;
                model.ThirdIsDeductedFromOverTime = false;
                model.ThirdMaximumAllowanceDeducted = null;
            }

            try
            {
                if (model.PolicyCode.HasValue)
                {
                    // On edit, the outer PolicyCode is copied into Policy.PolicyCode before the
                    // call, so the nested policy carries the key being updated.
                    model.Policy.PolicyCode = (int)model.PolicyCode;
                    var response = await _policyService.EditPolicyComeLate(model, model.PolicyCode);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _policyService.AddPolicyComeLate(model);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception e)
            {
                // Only thrown exceptions land here, since a failed response has already returned;
                // the generic error reply below follows.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Policy Come Late Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13024 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _policyService.RemovePolicyComeLate(id);

                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Policy Come Late Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion ActionResults
    }
}
