/*
 * Lets a privileged user list workflow request signatures across request types and change them.
 * Signatures can be delegated to another user, returned to pending, or used to refuse requests of
 * resigned employees. The grid search reads from the API service, while GetRequestTypeGridView
 * picks the partial grid layout that matches the chosen request type. Both bulk save actions split
 * the posted list by RequestTypeCode and send one save call per type, stopping at the first type
 * that fails. In those two actions an empty list or any exception falls through to a general error
 * reply.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ChangeRequestsSignaturesController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiService;

        public ChangeRequestsSignaturesController(IApiWorkFlowService workFlowService)
        {
            _apiService = workFlowService;
        }

        #region Actions
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3312 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The search fields arrive as separate request values; CurrentCountry is added by the
        /// controller, not taken from the client.
        /// </summary>
        public async Task<ActionResult> ChangeRequestsSignatures_Read([DataSourceRequest] DataSourceRequest request,
            bool notActiveEmpsCheckBox,
            int? srchRequestTypeCode,
            int? srchTurn,
            int? srchUserCode,
            int? srchEmployeeCode,
            string srchDepartmentCode,
            int? srchGeneralTypeCode,
            DateTime? srchFromDate,
            DateTime? srchToDate)
        {
            var changeRequestsSignatures = new List<ChangeRequestsSignaturesModel>();
            // The API is skipped when either the turn or the user code is missing, unless the
            // not-active-employees box is ticked. For example, srchTurn null with the box unticked
            // returns an empty grid and makes no API call, but the same search with the box ticked
            // queries the API with whatever filters are present.
            if (srchTurn == null || srchUserCode == null)
            {
                if (notActiveEmpsCheckBox == false)
                    return Json(changeRequestsSignatures.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // Every filter, the checkbox value and the current country are passed through to the
            // API unchanged.
            var result = await _apiService.GetRequestSignatures(srchRequestTypeCode,
           srchTurn,
           srchUserCode,
           srchEmployeeCode,
           srchDepartmentCode,
           srchGeneralTypeCode,
           notActiveEmpsCheckBox,
          CurrentCountry,
           srchFromDate,
           srchToDate);
            changeRequestsSignatures = result.Response;
            // Kendo's ToDataSourceResult applies paging, sorting and filtering in memory to the
            // full list the API returned.
            return Json(changeRequestsSignatures.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3313 })]
        [JsonFilter(Param = "lstRequestsSignatures", JsonDataType = typeof(List<ChangeRequestsSignaturesModel>))]
        public async Task<ActionResult> SaveRequetsSignatures(int delegatedUserCode, List<ChangeRequestsSignaturesModel> lstRequestsSignatures)
        {
            try
            {
                // One client time is taken up front, so every type's batch carries the same
                // timestamp.
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                // Distinct request type codes give one save call per type. For example, rows of
                // types 3, 5 and 3 produce a call for type 3 with two rows and a call for type 5
                // with one row.
                List<int> requestTypeCodes = lstRequestsSignatures.Select(p => p.RequestTypeCode).Distinct().ToList();
                foreach (var requestTypecode in requestTypeCodes)
                {
                    List<ChangeRequestsSignaturesModel> oneTypeRequestsSignatures = new();
                    oneTypeRequestsSignatures.AddRange(lstRequestsSignatures.Where(p => p.RequestTypeCode == requestTypecode).ToList());

                    // Each batch is sent with the chosen delegated user as the target and the
                    // current user as the one making the change.
                    var result = await _apiService.SaveRequestSignatures(oneTypeRequestsSignatures, requestTypecode, delegatedUserCode, CurrentUser.UserCode, clientDateTime);

                    // The first failing type stops the loop, and its message and status code go
                    // back to the client. Types sent before it are not undone by this method.
                    if (!result.IsSucceded)
                        return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                // An empty posted list yields no types, skips this success reply and ends in the
                // general error reply below.
                if (requestTypeCodes.Any())
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (System.Exception exp)
            {
                // The exception is logged with its full text; the client then gets the general
                // error.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Trace, "Save Requets Signatures Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Only chooses a partial view name for the grid layout; no data is loaded here.
        /// </summary>
        [HttpPost]
        public ActionResult GetRequestTypeGridView(int? srchRequestTypeCode)
        {
            // No selected type shows the combined grid.
            if (srchRequestTypeCode == null)
                return PartialView("_AllTypes");

            string requestGridView = null;
            // Set available grid as per request type
            if (srchRequestTypeCode != null)
            {
                switch (srchRequestTypeCode)
                {
                    case (int)RequestType.PermissionRequest:
                        {
                            requestGridView = "_PermissionRequest";
                            break;
                        }
                    case (int)RequestType.OverTimeRequest:
                        {
                            requestGridView = "_OverTimeRequest";
                            break;
                        }
                    case (int)RequestType.AirTicketRequest:
                        {
                            requestGridView = "_AirTicketRequest";
                            break;
                        }
                    case (int)RequestType.FingerPrintRequest:
                        {
                            requestGridView = "_FingerPrintRequest";
                            break;
                        }
                    case (int)RequestType.ResignationRequest:
                        {
                            requestGridView = "_ResignationRequest";
                            break;
                        }
                    case (int)RequestType.CasualRequest:
                        {
                            requestGridView = "_CasualRequest";
                            break;
                        }
                    case (int)RequestType.LoanRequest:
                        {
                            requestGridView = "_LoanRequest";
                            break;
                        }
                    case (int)RequestType.PromotionRequest:
                        {
                            requestGridView = "_PromotionRequest";
                            break;
                        }
                    case (int)RequestType.MaintenanceRequest:
                        {
                            requestGridView = "_MaintenanceRequest";
                            break;
                        }
                    case (int)RequestType.CombinedVacationRequest:
                        {
                            requestGridView = "_CombinedVacationRequest";
                            break;
                        }
                    case (int)RequestType.PenaltyRequest:
                        {
                            requestGridView = "_PenaltyRequest";
                            break;
                        }
                    case (int)RequestType.NewEmployeesRequest:
                        {
                            requestGridView = "_NewEmployeesRequest";
                            break;
                        }
                    case (int)RequestType.BonusRequest:
                        {
                            requestGridView = "_BonusRequest";
                            break;
                        }
                    case (int)RequestType.VehicleRequest:
                        {
                            requestGridView = "_VehicleRequest";
                            break;
                        }
                    case (int)RequestType.GeneralRequest:
                        {
                            requestGridView = "_GeneralRequest";
                            break;
                        }
                    case (int)RequestType.OverTimeRequestFinal:
                        {
                            requestGridView = "_OverTimeRequestFinal";
                            break;
                        }
                    // Both compensation request types share one grid layout.
                    case (int)RequestType.CompensationRequestForADayOff:
                    case (int)RequestType.CompensationFromAdministration:
                        {
                            requestGridView = "_CompensationRequestForADayOff";
                            break;
                        }
                    case (int)RequestType.NewJobRequest:
                        {
                            requestGridView = "_NewJobRequest";
                            break;
                        }
                    case (int)RequestType.MonthlyEffectsRequest:
                        {
                            requestGridView = "_MonthlyEffectsRequest";
                            break;
                        }
                    case (int)RequestType.StoreRequest:
                        {
                            requestGridView = "_StoreRequest";
                            break;
                        }
                    case (int)RequestType.ResidenceRequest:
                        {
                            requestGridView = "_ResidenceRequest";
                            break;
                        }
                    case (int)RequestType.FinancialPaymentRequest:
                        {
                            requestGridView = "_FinancialPaymentRequest";
                            break;
                        }
                    case (int)RequestType.FinancialPaymentHrRequest:
                        {
                            requestGridView = "_FinancialPaymentHrRequest";
                            break;
                        }
                    // A request type without its own case here is shown in the combined grid.
                    default:
                        {
                            requestGridView = "_AllTypes";
                            break;
                        }
                }
            }
            // The chosen name is rendered as a partial view, so each name needs a matching partial
            // view for this controller.
            return PartialView(requestGridView);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3313 })]
        [JsonFilter(Param = "lstRequestsSignatures", JsonDataType = typeof(List<ChangeRequestsSignaturesModel>))]
        public async Task<ActionResult> ChangeRequestToPending(List<ChangeRequestsSignaturesModel> lstRequestsSignatures)
        {
            try
            {
                // As in SaveRequetsSignatures, one client time is shared by every type's batch.
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                List<int> requestTypeCodes = lstRequestsSignatures.Select(p => p.RequestTypeCode).Distinct().ToList();
                foreach (var requestTypecode in requestTypeCodes)
                {
                    List<ChangeRequestsSignaturesModel> oneTypeRequestsSignatures = new();
                    oneTypeRequestsSignatures.AddRange(lstRequestsSignatures.Where(p => p.RequestTypeCode == requestTypecode).ToList());

                    // Uses the same per-type batching as SaveRequetsSignatures, but passes 0 as
                    // the delegated user code instead of a chosen user.
                    var result = await _apiService.SaveRequestSignatures(oneTypeRequestsSignatures, requestTypecode, 0, CurrentUser.UserCode, clientDateTime);

                    // The first failing type ends the action with its message and status code;
                    // later types are not sent.
                    if (!result.IsSucceded)
                        return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                // An empty list skips this success reply and returns the general error below.
                if (requestTypeCodes.Any())
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Trace, "Save Requets Signatures Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3313 })]
        [JsonFilter(Param = "lstRequestsSignatures", JsonDataType = typeof(List<ChangeRequestsSignaturesModel>))]
        public async Task<ActionResult> RefuseResignedEmpRequests(List<ChangeRequestsSignaturesModel> lstRequestsSignatures)
        {
            try
            {
                // A null or empty list is rejected with the no-data message before any service
                // call.
                if (lstRequestsSignatures == null || !lstRequestsSignatures.Any())
                    return Json(new { success = false, message = ValidationMessageRes.NoDataToSave });

                // The code comes from the first group, which is the type of the first row in the
                // list. The whole list is sent with that one code, so rows of types 7 and 4 are
                // both sent with type 7.
                int reqTypeCode = lstRequestsSignatures.GroupBy(p => p.RequestTypeCode).ToList().First().Key;
                var result = await _apiService.RefuseResignedEmpRequests(lstRequestsSignatures, reqTypeCode);

                if (!result.IsSucceded)
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                else
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Trace, "Update Requets Signatures Error", false);
                // Unlike the two save actions, the general error reply is returned from inside the
                // catch.
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }
        }


        #endregion
    }
}
