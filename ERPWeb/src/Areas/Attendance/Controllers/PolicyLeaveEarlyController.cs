/*
 * Manages leave-early attendance policies through the policy service. The grid read lists them,
 * and the GET Save loads one by id or builds a blank one, rendering a full view or a partial for
 * AJAX. The POST Save writes the policy back as an add or an edit, and Delete removes one by id. A
 * policy covers up to three attendance periods, and the form's three selection flags carry the
 * same fact as the policy's SplitShiftsCount. GET turns the count into flags, and POST turns the
 * flags back into the count and clears the fields of unselected periods.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Areas.Attendance.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Attendance;
using Models.Attendance.Policy;
using Models.Attendance.Resources;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class PolicyLeaveEarlyController : BaseController
    {
        /// <summary>
        /// Policy service passed in through the constructor and shared by every data action.
        /// </summary>
        private readonly IPolicyService _policyService;

        public PolicyLeaveEarlyController(IPolicyService policyService)
        {
            _policyService = policyService;
        }

        [Audit, DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.PolicyLeaveEarly)]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> PolicyLeaveEarly_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The response body is read before the success check, but it is only serialized when
            // the call succeeded.
            var apiResponse = await _policyService.GetPolicyLeaveEarly();
            var list = apiResponse.Response;

            if (!apiResponse.IsSucceded)
            {
                // A failed call returns the service's message and status code, typed with
                // PolicyRes.
                return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
            }

            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.PolicyLeaveEarlyAdd, DALTATOPermissionActionAttribute.PermissionListView.PolicyLeaveEarlyUpdate)]
        public async Task<ActionResult> Save(int? id)
        {
            PolicyLeaveEarlyModel model;
            if (id.HasValue)
            {
                var apiResponse = await _policyService.GetPolicyLeaveEarly(id);
                // The first period is flagged as soon as a body exists, so it stays set even when
                // SplitShiftsCount matches none of the cases below.
                if (apiResponse.Response != null)
                    apiResponse.Response.SelectFirstTimeAttendance = true;
                if (!apiResponse.IsSucceded)
                {
                    return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
                }

                model = apiResponse.Response;
                // Counts map to flags cumulatively: a count of 2 sets the first and second flags,
                // and 3 sets all three. Any other count leaves only the first flag set above.
                switch (model.Policy.SplitShiftsCount)
                {
                    case 3:
                        model.SelectFirstTimeAttendance = true;
                        model.SelectSecondTimeAttendance = true;
                        model.SelectThirdTimeAttendance = true;
                        break;
                    case 2:
                        model.SelectFirstTimeAttendance = true;
                        model.SelectSecondTimeAttendance = true;
                        break;
                    case 1:
                        model.SelectFirstTimeAttendance = true;
                        break;
                }
            }
            else
            {
                // A new policy is stamped with the leave-early policy type and starts with only
                // the first period selected.
                model = new PolicyLeaveEarlyModel();
                model.Policy.PolicyTypeCode = (byte)PolicyType.LeaveEarly;
                model.SelectFirstTimeAttendance = true;
            }

            // AJAX requests get the form as a partial view without the layout, while direct
            // navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13047 })]
        public async Task<ActionResult> Save(PolicyLeaveEarlyModel model)
        {
            // Validation errors are returned as JSON through GetModelError rather than by
            // re-rendering the form.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // The highest selected flag wins. Third gives 3 periods; otherwise second gives 2
                // and clears the third period's allowed time; otherwise first gives 1 and clears
                // both the second and third periods. With no flag set, SplitShiftsCount and those
                // fields keep whatever was posted.
                if (model.SelectThirdTimeAttendance)
                {
                    model.Policy.SplitShiftsCount = 3;
                }
                else if (model.SelectSecondTimeAttendance)
                {
                    model.Policy.SplitShiftsCount = 2;

                    model.ThirdAfterAllowedTime = false;
                    model.ThirdAllowedTime = null;
                }
                else if (model.SelectFirstTimeAttendance)
                {
                    model.Policy.SplitShiftsCount = 1;

                    model.SecondAfterAllowedTime = false;
                    model.SecondAllowedTime = null;

                    model.ThirdAfterAllowedTime = false;
                    model.ThirdAllowedTime = null;
                }
                // PolicyCode decides between add and edit, and it is copied into the nested
                // Policy, with 0 standing for a new policy.
                model.Policy.PolicyCode = model.PolicyCode ?? 0;
                if (model.PolicyCode != null)
                {
                    // The edit call receives the code separately alongside the model.
                    var apiResponse = await _policyService.EditPolicyLeaveEarly(model, model.PolicyCode);
                    if (apiResponse.IsSucceded)
                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                    else
                        return this.ResponseFailedMessage<HolidaysMapRes>(apiResponse.Message, apiResponse.StatusCode);
                }
                else
                {
                    var apiResponse = await _policyService.AddPolicyLeaveEarly(model);
                    if (apiResponse.IsSucceded)
                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                    else
                        return this.ResponseFailedMessage<HolidaysMapRes>(apiResponse.Message, apiResponse.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and control falls through to the generic error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Policy Leave Early Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.PolicyLeaveEarlyDelete)]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A successful call returns the delete message, while a failure reported by the
                // service returns its message and status code.
                var apiResponse = await _policyService.RemovePolicyLeaveEarly(id);
                if (apiResponse.IsSucceded) return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
                return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Policy Leave Early Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
    }
}
