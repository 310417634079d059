/*
 * Manages overtime attendance policies through the policy service, following the leave-early
 * screen's shape: a grid read, a GET Save to load or create, a POST Save to add or edit, and
 * Delete. Each of up to three attendance periods carries its own overtime settings. Loading hands
 * SplitShiftsCount to the model's SetSelectedProps to set the period flags. Saving derives the
 * count from the highest selected flag and nulls the settings of later periods before calling the
 * service.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Areas.Attendance.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Attendance;
using Models.Attendance.Policy;
using Models.Attendance.Resources;
using Models.Base.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.Attendance.IServices;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class PolicyOverTimeController : BaseController
    {
        /// <summary>
        /// Policy service passed in through the constructor and used by every data action.
        /// </summary>
        private readonly IPolicyService _policyService;
        public PolicyOverTimeController(IPolicyService policyService)
        {
            _policyService = policyService;
        }

        [Audit, DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.PolicyOverTime)]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> PolicyOverTime_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The body is read first but only serialized once the success check below passes.
            var apiResponse = await _policyService.GetPolicyOverTime();
            var list = apiResponse.Response;

            if (!apiResponse.IsSucceded)
            {
                return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
            }


            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.PolicyOverTimeAdd, DALTATOPermissionActionAttribute.PermissionListView.PolicyOverTimeUpdate)]
        public async Task<ActionResult> Save(int? id)
        {
            PolicyOverTimeModel model;
            if (id.HasValue)
            {
                var apiResponse = await _policyService.GetPolicyOverTime(id);
                // On failure, the service's message and status code are returned before the model
                // is touched.
                if (!apiResponse.IsSucceded)
                {
                    return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
                }
                model = apiResponse.Response;
                // Passes the stored period count to the model so the form shows the matching
                // period selections.
                model.SetSelectedProps(model.Policy.SplitShiftsCount);
            }
            else
            {
                model = new PolicyOverTimeModel();
                // A new policy is typed as overtime and starts with the first period selected.
                model.Policy.PolicyTypeCode = (byte)PolicyType.OverTime;
                model.SelectFirstTimeAttendance = true;
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13053 })]
        public async Task<ActionResult> Save(PolicyOverTimeModel model)
        {
            // Invalid posts return the collected model errors as JSON.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }


            // The highest selected flag wins. For example, second selected without third gives
            // SplitShiftsCount 2 and clears the third period's after-minute value, ignore flag and
            // minimum and maximum counts. Only first selected gives 1 and clears both the second
            // and third periods. With no flag set, the posted count and fields pass through
            // unchanged.
            if (model.SelectThirdTimeAttendance)
            {
                model.Policy.SplitShiftsCount = 3;
            }
            else if (model.SelectSecondTimeAttendance)
            {
                model.Policy.SplitShiftsCount = 2;

                model.ThirdCalcOverTimeAfterMinute = null;
                model.ThirdIgnoreOverTime = false;
                model.ThirdMaximumTimeCount = null;
                model.ThirdMinimumTimeCount = null;
            }
            else if (model.SelectFirstTimeAttendance)
            {
                model.Policy.SplitShiftsCount = 1;

                model.SecondCalcOverTimeAfterMinute = null;
                model.SecondIgnoreOverTime = false;
                model.SecondMaximumTimeCount = null;
                model.SecondMinimumTimeCount = null;


                model.ThirdCalcOverTimeAfterMinute = null;
                model.ThirdIgnoreOverTime = false;
                model.ThirdMaximumTimeCount = null;
                model.ThirdMinimumTimeCount = null;
            }


            try
            {
                // A non-null PolicyCode means edit: the code is copied into the nested Policy and
                // also passed separately. Otherwise the policy is added, and Policy.PolicyCode
                // keeps its posted value.
                if (model.PolicyCode != null)
                {
                    model.Policy.PolicyCode = model.PolicyCode ?? 0;
                    var apiResponse = await _policyService.EditPolicyOverTime(model, model.PolicyCode);
                    if (apiResponse.IsSucceded)
                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                    else
                        return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
                }
                else
                {
                    var apiResponse = await _policyService.AddPolicyOverTime(model);
                    if (apiResponse.IsSucceded)
                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                    else
                        return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the service calls are logged, and the generic error reply below
                // is returned.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Policy OverTime Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.PolicyOverTimeDelete)]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Deletes by id; success returns the delete message, and a failure reported by the
                // service returns its own message and status code.
                var apiResponse = await _policyService.RemovePolicyOverTime(id);
                if (apiResponse.IsSucceded) return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
                return this.ResponseFailedMessage<PolicyRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Policy OverTime Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
    }
}
