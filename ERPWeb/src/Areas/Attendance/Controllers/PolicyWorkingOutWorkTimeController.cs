/*
 * Handles the policy for work done outside working time: index, grid feed, create/edit form, save
 * and delete, all backed by IPolicyService. The GET Save loads an existing model or makes a new
 * one with the WorkingOutWorkTime type code. It serves the form as a partial view to Ajax requests
 * and as a full view otherwise. The POST Save clears the overtime rates when overtime is off,
 * fixes the split shift count and syncs the nested policy key. It then edits or adds depending on
 * PolicyCode. Thrown exceptions are logged and answered with a generic error.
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
    public class PolicyWorkingOutWorkTimeController : BaseController
    {
        #region Attributes

        /// <summary>
        /// Set once by the constructor and used by every data action.
        /// </summary>
        private readonly IPolicyService _policyService;

        #endregion Attributes

        #region Constructors

        public PolicyWorkingOutWorkTimeController(IPolicyService policyService)
        {
            _policyService = policyService;
        }

        #endregion Constructors

        #region ActionResults

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13037 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> PolicyWorkingOutWork_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _policyService.GetPolicyWorkingOutWorkTime();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }

            // ToDataSourceResult applies the grid's paging, sorting and filtering to the full
            // list, and AllowGet allows the JSON reply on a GET.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13038, 13039 })]
        public async Task<ActionResult> Save(int? id)
        {
            PolicyWorkingOutWorkTimeModel model;
            if (id != null)
            {
                var response = await _policyService.GetPolicyWorkingOutWorkTime(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                model = new PolicyWorkingOutWorkTimeModel();
                // Only the type code is preset for a new record; this action sets nothing about
                // rates or periods.
                model.Policy.PolicyTypeCode = (byte)PolicyType.WorkingOutWorkTime;
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13041 })]
        public async Task<ActionResult> Save(PolicyWorkingOutWorkTimeModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // All six rates (normal, holiday and day-off, each morning and evening) are nulled
                // when IsAddToOverTime is false, so any rates posted alongside a disabled overtime
                // flag are not saved.
                if (!model.IsAddToOverTime)
                {
                    model.NormalMorningRate = null;
                    model.NormalEveningRate = null;
                    model.HolidayMorningRate = null;
                    model.HolidayEveningRate = null;
                    model.DayOffMorningRate = null;
                    model.DayOffEveningRate = null;
                }

                // do not user it for now, just user first shift to enter data
                model.Policy.SplitShiftsCount = 0;


                // Done before branching, so Policy.PolicyCode gets the posted code on edit and 0
                // when PolicyCode is null, which is the add path.
                model.Policy.PolicyCode = model.PolicyCode.GetValueOrDefault();
                // Any value of PolicyCode, including 0, takes the edit path; only null goes to
                // add.
                if (model.PolicyCode.HasValue)
                {
                    var response = await _policyService.EditPolicyWorkingOutWork(model, model.PolicyCode);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _policyService.AddPolicyWorkingOutWork(model);

                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception e)
            {
                // Reached only on a thrown exception; failed service responses return from within
                // the try.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Policy Working Out Work Time Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13040 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes straight to the service, which decides whether the delete succeeds
                // and reports it through IsSucceded.
                var response = await _policyService.RemovePolicyWorkingOutWork(id);

                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<PolicyRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Policy Working Out Work Time Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion ActionResults
    }
}
