/*
 * Shows and fills the shared employee request-history grid for every workflow request type.
 * EmployeeHistory puts the employee, request type and branch into ViewBag and returns the shared
 * partial view. EmployeeHistory_Read builds one RequestSearch from the posted HistorySearch and
 * the current user. It then switches on RequestType to the matching history method of the workflow
 * API service. Each branch passes the API rows through Kendo's ToDataSourceResult, so the grid's
 * paging, sorting and filtering are applied here, in memory, to the list the API already returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using BLL.Base;
using Models.WorkFlow;
using Models.Base.Resources;
using Models.Base;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class EmployeeHistoryCommonController : WorkFlowBaseController
    {
          private readonly IApiWorkFlowService appService;

          public EmployeeHistoryCommonController(IApiWorkFlowService appService)
          {
              this.appService = appService;
          }



        #region Common History View

        [Audit]
        public ActionResult EmployeeHistory(int id, int requestType, string employeeName, int branchId = 0)
        {
            ViewBag.EmployeeName = employeeName;
            ViewBag.RequestType = requestType;
            ViewBag.EmployeeCode = id;
            ViewBag.BranchId = branchId;
            return PartialView("~/Areas/WorkFlow/Views/Shared/_EmployeeHistory.cshtml");
        }
        public async Task<ActionResult> EmployeeHistory_Read([DataSourceRequest] DataSourceRequest request, HistorySearch searchHistoryModel, bool? isHistorySearch)
        {
            // One search object is built before the switch and shared by all branches. The result
            // status is cast to byte? only when it has a value. A HistoryBranchId of 0 becomes
            // null, so 0 and "not given" both mean no branch filter. Example: with HistoryBranchId
            // 0, SrchBranchId is null, and a vacation request takes the combined history path.
            var search = new RequestSearch
            {
                FromRequestDate = searchHistoryModel.SrchHistoryFromDate,
                ToRequestDate = searchHistoryModel.SrchHistoryToDate,
                SrchEmployeeId = searchHistoryModel.HistoryEmployeeId,
                SrchRequestType = searchHistoryModel.RequestType,
                SrchRequestStatus = searchHistoryModel.SrchHistoryResultStatus == null ? null : (byte?)searchHistoryModel.SrchHistoryResultStatus,
                SrchBranchId = searchHistoryModel.HistoryBranchId == 0 ? null : searchHistoryModel.HistoryBranchId,
                SrchUserId=CurrentUser.UserCode
            };
            searchHistoryModel.SrchUserId = CurrentUser.UserCode;

            switch (searchHistoryModel.RequestType)
            {
                case (int)RequestTypes.Vacation:
                    // With a branch, vacation history comes from the client vacation search and is
                    // projected into EmployeeRequestHistoryModel. A null FromDate or ToDate
                    // becomes DateTime's default value through GetValueOrDefault. Without a
                    // branch, the combined history call already returns rows shaped for the grid.
                    if (search.SrchBranchId != null)
                    {
                        var result = await appService.GetClientVacationSearchHistoryRequest(search);
                        var employeeHistories = result.Response.Select(p => new EmployeeRequestHistoryModel
                        {
                            EmployeeCode = p.EmployeeId,
                            RequestDate = p.AddDate,
                            FromDate = p.FromDate.GetValueOrDefault(),
                            ToDate = p.ToDate.GetValueOrDefault(),
                            DepartmentApproval = p.DepartmentApproval,
                            DepartmentApprovalName = p.DepartmentApprovalName
                        });
                        // The Select projection is lazy, so it runs only when ToDataSourceResult
                        // enumerates it to page and sort the rows.
                        return Json(employeeHistories.ToDataSourceResult(request),JsonRequestBehavior.AllowGet);

                    }
                    else
                    {
                        var result = await appService.GetCombinedVacationRequestHistory(search);
                        return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                    }
                case (int)RequestTypes.CompensationDay:
                                        // Compensation-day history; the FinalCompensation case
                                        // below reuses this same API call.
                                        var resultCompensationDay = await appService.GetCompensationDayOfRequestHistory(search);
                    return Json(resultCompensationDay.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.OverTime:
                    var formResultOverTime = await appService.GetOverTimeRequestHistory(search);
                    return Json(formResultOverTime.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.Loan:
                    var resultLoan = await appService.GetLoanRequestHistory(search);
                    return Json(resultLoan.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.Penalty:
                    var resultPenalty = await appService.GetPenaltyRequestHistory(search);
                    return Json(resultPenalty.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.ChangeDayOff:
                    var formresultDayOff = await appService.GetChangeDayOffRequestHistory(search);
                    return Json(formresultDayOff.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.Promotion:
                    var formResultPromotion = await appService.GetPromotionRequestHistory(search);
                    return Json(formResultPromotion.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.Permission:
                    var formResultPermission = await appService.GetPermissionRequestHistory(search);
                    return Json(formResultPermission.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.AirTicket:
                    var formResultAirTicket = await appService.GetAirTicketRequestHistory(search);
                    return Json(formResultAirTicket.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                // Final compensation and final overtime reuse the compensation-day and overtime
                // calls. They differ only in that IsFinal is set to the string "true" on the
                // shared search before the call.
                case (int)RequestTypes.FinalCompensation:
                    search.IsFinal = "true";
                    var resultFinalCompensation = await appService.GetCompensationDayOfRequestHistory(search);
                    return Json(resultFinalCompensation.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.FinalOverTime:
                    search.IsFinal = "true";
                    var formResultFinalOverTime = await appService.GetOverTimeRequestHistory(search);
                    return Json(formResultFinalOverTime.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                case (int)RequestTypes.FingerPrint:
                    var resultFingerPrint = await appService.GetFingerPrintRequestHistory(search);
                    return Json(resultFingerPrint.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                default:
                    // Any other request type goes through the generic search. First, header data
                    // created from the request type is written onto the service's integration
                    // manager. This shared state has to be set before GetSearchHistoryRequest, so
                    // that the call carries the header for this request type rather than whatever
                    // was set earlier.
                    appService._integrationManager.HeaderData=HeaderData.CreateHeaderData(searchHistoryModel.RequestType);
                    var result1 = await appService.GetSearchHistoryRequest(search);
                // As in every branch, Response is used directly and its rows are paged by Kendo
                // here.
                return Json(result1.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
        }
        #endregion

    }
}
