/*
 * Handles the come-early attendance policy: an index page, a Kendo grid feed, a create/edit form,
 * save and delete. The GET Save builds the form model in one of two ways. For an existing id it
 * comes from the service. Otherwise a new model is preset to the ComeEarly policy type with the
 * first attendance period selected. The POST Save turns the three period selection flags into
 * Policy.SplitShiftsCount and clears the settings of periods above that count. It then calls the
 * edit or add service method depending on PolicyCode. Service failures and thrown exceptions both
 * end as JSON replies, the latter after logging.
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
    public class PolicyComeEarlyController : BaseController
    {
        #region Attributes

        /// <summary>
        /// Set once by the constructor and used by every action that reads or writes policies.
        /// </summary>
        private readonly IPolicyService _policyService;

        #endregion Attributes

        #region Constructors

        public PolicyComeEarlyController(IPolicyService policyService)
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

        public async Task<ActionResult> PolicyComeEarly_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _policyService.GetPolicyComeEarly();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }

            // ToDataSourceResult shapes the full list with the grid request's paging, sorting and
            // filtering; AllowGet lets the JSON be returned to a GET.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13022, 13023 })]
        public async Task<ActionResult> Save(int? id)
        {
            PolicyComeEarlyModel model;
            if (id != null)
            {
                var response = await _policyService.GetPolicyComeEarly(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
                // The stored SplitShiftsCount is handed to SetSelectedProps before rendering,
                // because the POST action works from the Select...TimeAttendance flags, not from
                // the count itself.
                model.SetSelectedProps(model.Policy.SplitShiftsCount);
            }
            else
            {
                // The assignments below write into model.Policy, so it must be non-null right
                // after construction; a new model starts with only the first period selected.
                model = new PolicyComeEarlyModel();
                model.Policy.PolicyTypeCode = (byte)PolicyType.ComeEarly;
                model.SelectFirstTimeAttendance = true;
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13025 })]
        public async Task<ActionResult> Save(PolicyComeEarlyModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            // The checks run from third to first, so the highest selected period wins: with First
            // and Third both set, the count is 3 and nothing is cleared. If no flag is set,
            // SplitShiftsCount keeps whatever was posted and no fields are reset.
            if (model.SelectThirdTimeAttendance)
            {
                model.Policy.SplitShiftsCount = 3;
            }
            else if (model.SelectSecondTimeAttendance)
            {
                model.Policy.SplitShiftsCount = 2;
                // With two periods, every third-period setting is reset to false or null so values
                // still posted for that period are not saved.
                model.ThirdIgnoreMinutesBeforeTimeIn = false;
                model.ThirdIsAddToOverTime = false;
                model.ThirdMaximumInDay = null;
                model.ThirdMaximumInDayType = null;
                model.ThirdThereIsAMaximum = false;
            }
            else if (model.SelectFirstTimeAttendance)
            {
                // With one period, both the second- and third-period settings are reset the same
                // way.
                model.Policy.SplitShiftsCount = 1;
                model.SecondIgnoreMinutesBeforeTimeIn = false;
                model.SecondIsAddToOverTime = false;
                model.SecondMaximumInDay = null;
                model.SecondMaximumInDayType = null;
                model.SecondThereIsAMaximum = false;
                model.ThirdIgnoreMinutesBeforeTimeIn = false;
                model.ThirdIsAddToOverTime = false;
                model.ThirdMaximumInDay = null;
                model.ThirdMaximumInDayType = null;
                model.ThirdThereIsAMaximum = false;
            }

            try
            {
                // PolicyCode on the outer model decides edit versus add; on edit it is also copied
                // into Policy.PolicyCode so the nested record carries the key being updated, while
                // on add Policy.PolicyCode stays as bound from the form.
                if (model.PolicyCode.HasValue)
                {
                    model.Policy.PolicyCode = (int)model.PolicyCode;
                    var response = await _policyService.EditPolicyComeEarly(model, model.PolicyCode);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _policyService.AddPolicyComeEarly(model);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception e)
            {
                // Reached only when a service call throws; failed responses have already returned
                // from inside the try.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Policy Come Early Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13024 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // There is no local check on id; existence is left to the service and reported
                // through IsSucceded.
                var response = await _policyService.RemovePolicyComeEarly(id);

                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Policy Come Early Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion ActionResults
    }
}
