/*
 * Handles workflow signing of time sheet requests, with every service call fixed to the time sheet
 * request type. Index puts the signature comment rules and factor types into ViewBag. The grid
 * read action pages through the current user's pending signatures and recomputes each row's total
 * amount. The GET Save action decrypts the ids, loads one request with its employee and lookup
 * data, and renders the signing form. The POST Save action submits each signature in turn and
 * folds the results into one JSON reply.
 */
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.Personal;
using Models.ERP;
using BLL.Personal;
using BLL.Common;
using BLL.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TimeSheetRequestSignatureController : WorkFlowBaseController
    {
        #region Properties   
        /// <summary>
        /// Every GetRequestType, search and signature save below uses this request type, as does
        /// the header data set in the constructor.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.TimeSheetRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;

        readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Kept in TempData and read with Peek, so reading does not mark the entry for removal and
        /// the value lasts past the next request; when absent it reads as false.
        /// </summary>
        bool TimeSheetRequestTrackIsOrdered
        {
            get { return (bool?)TempData.Peek("TimeSheetRequestTrackIsOrdered") ?? false; }
            set { TempData["TimeSheetRequestTrackIsOrdered"] = value; }
        }
        #endregion

        #region Constructor
        public TimeSheetRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // The header is set on the shared integration manager at construction, before any
            // action on this controller runs.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Index
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15275 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var result = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (result == null)
                return View(ApiResponseFailure);

            var requestType = result.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            var factors = await _apiWorkFlowService.GetFactorTypeAndBandSalary();
            ViewBag.FactorTypes = factors.Response.FactorType;

            // The flag is reset to false each time the index page loads.
            TimeSheetRequestTrackIsOrdered = false;

            if (requestId != null)
            {
                // RequestId is put in ViewBag only when supplied, so the view can tell a direct
                // link from a plain visit.
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> TimeSheetRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user, request type and paging are set on the server and replace whatever the
            // client posted in these fields.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var tmpResult = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            // A null response becomes an empty paging result, so the total update and the grid
            // conversion still get a result.
            var dataResult = tmpResult.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>();

            UpdateTimeSheetTotalAmount(dataResult);

            return Json(ConvertPagingResultToDataSourceResult(dataResult), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region updateAmountForCalculatedRows
        /// <summary>
        /// Derives per-row totals from salary. Example: TotalSalary 6000 over 30 monthly days gives
        /// dayFactor 200, and over 8 daily hours gives minuteFactor 25, which is a per-hour rate.
        /// Then Minute 90 gives 90*25/60 = 37.5, Hour 3 gives 75, and Day 2 gives 400. HourlyRate
        /// copies the amount whatever isMission is. Any other case leaves the total as it was.
        /// </summary>
        private void UpdateTimeSheetTotalAmount(DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel> TimeSheetSignaturesList)
        {
            // The config values go through Convert.ToInt32, so non-numeric text throws. A zero
            // divisor gives infinite or NaN factors and no exception, because the division is done
            // in double.
            var monthlyWorkingDays = Convert.ToInt32(Helper.CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
            var dailyWorkingHours = Convert.ToInt32(Helper.CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
            // ToList keeps the same item references, and the totals are written to each item's
            // navigation object, so the changes reach the result sent to the grid.
            TimeSheetSignaturesList.Items.ToList().ForEach(x =>
            {
                // True only when the request's employee is among the current user's employees; a
                // null employee code is checked as 0.
                var isMission = CurrentUser.UserEmployeesFullOption.Contains(x.MasterRequestCodeNavigation.EmployeeCode.GetValueOrDefault());
                // A null TotalSalary makes the lifted division null, so dayFactor falls back to 0
                // and every computed total is 0.
                double dayFactor = ((double?)x.MasterRequestCodeNavigation.EmployeeCodeNavigation.TotalSalary / monthlyWorkingDays) ?? 0;
                double minuteFactor = dayFactor / dailyWorkingHours;

                if (x.MasterRequestCodeNavigation.TimeSheetCalculatedByCode == (short)TimeSheetType.HourlyRate)
                {

                    x.MasterRequestCodeNavigation.TimeSheetTotalAmount = x.MasterRequestCodeNavigation.TimeSheetAmount;
                }
                else if (isMission && x.MasterRequestCodeNavigation.TimeSheetCalculatedByCode == (short)TimeSheetType.Minute)
                {
                    x.MasterRequestCodeNavigation.TimeSheetTotalAmount = Math.Round(x.MasterRequestCodeNavigation.TimeSheetAmount * (minuteFactor / 60), 2);
                }
                else if (isMission && x.MasterRequestCodeNavigation.TimeSheetCalculatedByCode == (short)TimeSheetType.Hour)
                {
                    x.MasterRequestCodeNavigation.TimeSheetTotalAmount = Math.Round(x.MasterRequestCodeNavigation.TimeSheetAmount * (minuteFactor), 2);
                }
                else if (isMission && x.MasterRequestCodeNavigation.TimeSheetCalculatedByCode == (short)TimeSheetType.Day)
                {
                    x.MasterRequestCodeNavigation.TimeSheetTotalAmount = Math.Round(x.MasterRequestCodeNavigation.TimeSheetAmount * (dayFactor), 2);
                }
            });

        }
        #endregion

        #region Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15277, 15276 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before conversion; text that
            // is not a number makes Convert.ToInt32 throw.
            var intId = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var intRequestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel.CreateFactory(intId, intRequestId);

            var tmpResult = await _apiWorkFlowService.GetTimeSheetRequest(model.MasterRequestCode);

            var apiModel = tmpResult.Response;

            // When MainType is above 0, the details are taken from the parent request and the
            // parent reference is then cleared, so the view finds the details on the request
            // itself.
            if (apiModel != null && apiModel.MainType > 0)
            {
                apiModel.TimeSheetRequestDetail = apiModel.ParentRequestNavigation.TimeSheetRequestDetail;
                apiModel.ParentRequestNavigation = null;
            }

            // The signature matching the decrypted id gives the step number; it is 0 if none
            // matches.
            var currentSignature = apiModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == intId);
            model.StepNumber = currentSignature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = apiModel.TrackCodeNavigation.IsOrdered;
            UpdateTimeSheetTotalAmount(apiModel);
            ViewBag.RequestModel = apiModel;
            // get employee info
            var employeeRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // Employee details come from the local repository, not the workflow service, and the
            // photo is attached in a separate call.
            EmployeeModel employeeInfo = employeeRep.GetEmployeeInfo(apiModel.EmployeeCode.GetValueOrDefault());
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;


            var resultType = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = resultType.Response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = resultType.Response.SignatureRefusedComentMandatory;

            // The currency and cost center lists are keyed by the signing user's employee code,
            // not by the request's employee.
            var curancyAndCostCentertypesResult =  await _apiWorkFlowService.GetTimeSheetReqRelatedDataForSave(CurrentUser.EmployeeCode.GetValueOrDefault());
            var result = curancyAndCostCentertypesResult.Response;
            ViewBag.CurrencyTypes = result.Curriences;
            ViewBag.CostCenterTypes = result.CostCenterTypes;

            return View(model);
        }
        /// <summary>
        /// Applies the same salary-based total rules as the grid version to one request, changing
        /// it in place before it goes to ViewBag.
        /// </summary>
        private void UpdateTimeSheetTotalAmount(ApiMasterRequestsModel masterRequestsModel)
        {
            
            var monthlyWorkingDays = Convert.ToInt32(Helper.CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
            var dailyWorkingHours = Convert.ToInt32(Helper.CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);

                var isMission = CurrentUser.UserEmployeesFullOption.Contains(masterRequestsModel.EmployeeCode.GetValueOrDefault());
                double dayFactor = ((double?)masterRequestsModel.EmployeeCodeNavigation.TotalSalary / monthlyWorkingDays) ?? 0;
                double minuteFactor = dayFactor / dailyWorkingHours;

                if (masterRequestsModel.TimeSheetCalculatedByCode == (short)TimeSheetType.HourlyRate)
                {

                    masterRequestsModel.TimeSheetTotalAmount = masterRequestsModel.TimeSheetAmount;
                }
                else if (isMission && masterRequestsModel.TimeSheetCalculatedByCode == (short)TimeSheetType.Minute)
                {
                    masterRequestsModel.TimeSheetTotalAmount = Math.Round(masterRequestsModel.TimeSheetAmount * (minuteFactor / 60), 2);
                }
                else if (isMission && masterRequestsModel.TimeSheetCalculatedByCode == (short)TimeSheetType.Hour)
                {
                masterRequestsModel.TimeSheetTotalAmount = Math.Round(masterRequestsModel.TimeSheetAmount * (minuteFactor), 2);
                }
                else if (isMission && masterRequestsModel.TimeSheetCalculatedByCode == (short)TimeSheetType.Day)
                {
                masterRequestsModel.TimeSheetTotalAmount = Math.Round(masterRequestsModel.TimeSheetAmount * (dayFactor), 2);
                }
        }
        #endregion

        #region Save Signature

        /// <summary>
        /// JsonFilter builds the signature list from the posted JSON, and the detail amounts bind
        /// normally.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15277 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, List<ApiUpdateTimeSheetRequestDetailReqPropertyModel> lsttimeSheetRequestAmount)
        {
            var anyException = false;
            var anySuccess = false;
            var message = string.Empty;
            // A single row with Approved equal to 0 rejects the whole batch before any row is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, message = ValidationMessageRes.SelectAnotherOption });
            }


            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // The time is taken per row, converted to client time, and passed with its
                    // Hijri form into the signature fields.
                    var dateTimeNow = GetClientDateTime(DateTime.UtcNow);

                    requestSignatureModel.SetFactorBeforeSaveSig(dateTimeNow, Helper.DateUtilities.ConvertDateToHijri(dateTimeNow), CurrentUser.UserCode, RequestTypeInt);

                    requestSignatureModel.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel();
                    // Every signature in the batch carries the same detail amount list.
                    requestSignatureModel.UpdateRequestExtraProperty.TimeSheetRequestDetailReqProperty = lsttimeSheetRequestAmount;


                    var tmpResult = await _apiWorkFlowService.SaveSignature(requestSignatureModel);

                    var result = tmpResult.Response;
                    // The message is overwritten on each row, so the reply shows the last row's
                    // message.
                    message = tmpResult.Message;
                    if (!tmpResult.IsSucceded)
                    {
                        anyException = true;


                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    
                    // The exception is logged and the loop goes on with the next row.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  TimeSheetRequest Signature Error", false);
                }
            }

            // Failure is returned only when some row failed and none succeeded. An empty list sets
            // neither flag and so gets a success reply.
            if (anyException && !anySuccess)
            {
                return Json(new { success = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }
            // The hub starts whenever at least one row saved or the list was empty. With three
            // rows and one failure, the reply is success with the partial-error message.
            StartWorkFlowHub(RequestTypeEnum);
            if (anyException)
            {
                return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        #endregion
    }
}
