/*
 * Serves the approver's screens for target-achievement workflow requests: a signature inbox grid,
 * a per-employee grid of measured targets, and the action that records signatures and writes the
 * resulting statuses and payouts back to the request. Rows for the target grid come from the PMS
 * service and are merged with the request's own target lines by MeasureSettingAssignationCode.
 * Each row without a stored achievement status then gets one computed from its bounds. Its payout
 * is the status factor times its contribution rate. The POST Save reuses that same computation
 * when a signature is made from the index screen before any other signature exists.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// All workflow calls made by this controller use the target-request type fixed in the
    /// constants below.
    /// </summary>
    public class TargetRequestSignatureController : WorkFlowBaseController
    {
        #region Fields & Properties

        /// <summary>
        /// Both forms of the request type are kept: the enum goes to StartWorkFlowHub, the int goes
        /// to every API call and to the integration header.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.TargetRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private readonly IApiPMSService _apiPMSService;

        /// <summary>
        /// Held in TempData through Peek, so reading it does not mark the entry for removal and it
        /// survives later requests until overwritten; a missing entry reads as false.
        /// </summary>
        private bool TargetRequestTrackIsOrdered
        {
            get => (bool?)TempData.Peek(nameof(TargetRequestTrackIsOrdered)) ?? false;
            set => TempData[nameof(TargetRequestTrackIsOrdered)] = value;
        }

        #endregion Fields & Properties

        #region Constructors

        public TargetRequestSignatureController(IApiWorkFlowService apiWorkFlowService, IApiPMSService apiPMSService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            _apiPMSService = apiPMSService;
            // The integration header is stamped with the request type once per controller
            // instance, before any action runs, so every later call through the workflow service
            // carries it.
            _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion Constructors

        #region Index

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15317 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // Only a null response is treated as failure here; the mandatory-comment flags are
            // then copied to the view so the client can enforce comments on approve or refuse.
            var requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var isSucceed = requestTypeResponse is not null;

            if (!isSucceed)
                return View(ApiResponseFailure);

            var type = requestTypeResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = type.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = type.SignatureApprovedCommentMandatory;
            // Each visit to the index resets the ordered-track flag.
            TargetRequestTrackIsOrdered = false;

            if (requestId.HasValue)
                ViewBag.RequestId = requestId;
            return View();
        }

        public async Task<ActionResult> TargetRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so the grid only ever lists the
            // current user's target-request signatures, whatever the client posted.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // Kendo paging, sorting and filtering are translated into the API's paging request, so
            // the API does the paging rather than the web server.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var data = response.Response;

            // A null page becomes an empty result, so the grid shows no rows instead of failing.
            if (data is null)
                data = new();

            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> EmployeeTarget_Read([DataSourceRequest] DataSourceRequest request, int employeeCode, int masterRequestCode)
        {
            var targetRequestResponse = await _apiWorkFlowService.GetTargetRequest(masterRequestCode);
            // Only the target lines of the master request are used; the rest of the request is
            // discarded.
            var targetRequest = targetRequestResponse.Response.TargetRequestNavigations;
            var employeeTargetLst = await GetEmployeeTarget(employeeCode, targetRequest);
            // Paging, sorting and filtering are applied in memory by Kendo over the full list
            // built below.
            var result = employeeTargetLst.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Expects at least one target line, since the measure category is read from the first one;
        /// all lines are assumed to share that category.
        /// </summary>
        private async Task<List<EmployeeTargetModel>> GetEmployeeTarget(int employeeCode, List<TargetRequestModel> targetRequest)
        {
            // Arabic UI shows year first, other languages day first; the same format is later
            // parsed back by the Check methods.
            var _dateTimeFormat = CurrentLanguage is Languages.Arabic ? "yyyy/MM/dd" : "dd/MM/yyyy";
            var listSettingAssignation = targetRequest.Select(x => x.MeasureSettingAssignationCode).ToList();
            // Assignation codes are sent as one comma-joined string, e.g. lines with codes 11 and
            // 12 give "11,12".
            var string_ids = string.Join(",", listSettingAssignation);
            int masteRequestfCatCode = targetRequest[0].MeasureCategoryCode;
            var employeeTargetResponse = await _apiPMSService.GetEmployeeTarget(employeeCode, masteRequestfCatCode, string_ids);

            var employeeTarget = employeeTargetResponse.Response.ToList();

            // Each PMS row is matched back to the request line with the same assignation code; the
            // first match wins. A row with no matching line gets null achievement fields and
            // IsApproved and IsWaived of false. Bounds become strings: dates when
            // TargetValueTypeCode is 1, numbers otherwise, and a null date formats as
            // DateTime.MinValue.
            var employeeTargetLst = employeeTarget.Select(x => new EmployeeTargetModel()
            {
                MeasureSettingName = CurrentLanguage is Languages.Arabic ? x.MeasureSettingNameAr : x.MeasureSettingNameEn,
                Description = CurrentLanguage is Languages.Arabic ? x.DescriptionAr : x.DescriptionEn,
                MeasureTypeName = CurrentLanguage is Languages.Arabic ? x.MeasureTypeNameAr : x.MeasureTypeNameEn,
                Sequence = x.Sequence,
                ContributionRate = x.ContributionRate,
                TargetValueTypeCode = x.TargetValueTypeCode,
                HowToMeasureCode = x.HowToMeasureCode,
                TargetValue = x.TargetValueTypeCode == 1 ? x.DateTargetValue.GetValueOrDefault().ToString(_dateTimeFormat) : x.NumericTargetValue.ToString(),
                LowerValue = x.TargetValueTypeCode == 1 ? x.DateLowerValue.GetValueOrDefault().ToString(_dateTimeFormat) : x.NumericLowerValue.ToString(),
                UpperValue = x.TargetValueTypeCode == 1 ? x.DateUpperValue.GetValueOrDefault().ToString(_dateTimeFormat) : x.NumericUpperValue.ToString(),
                MeasureSettingAssignationCode = x.MeasureSettingAssignationCode,
                MeasureSettingCode = x.MeasureSettingCode,
                AchievementDate = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.AchievementDate,
                AchievementDateStr = (targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.AchievementDate).GetValueOrDefault().ToString(_dateTimeFormat),
                AchievementNumeric = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.AchievementNumeric,
                Comment = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.Comment,
                TargetRequestCode = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.TargetRequestCode,
                IsApproved = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.IsApproved ?? false,
                ApprovedComment = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.ApprovedComment,
                IsWaived = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.IsWaived ?? false,
                AchievementStatusCode = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.AchievementStatusCode,
                PayOut = targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.PayOut,
            }).OrderBy(x => x.Sequence).ToList();

            // The status table is fetched once and shared by every row instead of being queried
            // per row.
            var achievementStatusResponse = await _apiWorkFlowService.GetAchievementStatus();
            var achievementStatus = achievementStatusResponse.Response;

            employeeTargetLst.ForEach(x => UpdateEmployeeTarget(x, achievementStatus));

            return employeeTargetLst;
        }

        /// <summary>
        /// Returns the same instance it was given, mutated in place; the return value is ignored by
        /// the ForEach caller.
        /// </summary>
        private EmployeeTargetModel UpdateEmployeeTarget(EmployeeTargetModel employeeTarget, List<TargetAchievementStatusModel> achievementStatusList)
        {
            // A status already stored on the request line is kept as is, only its display name is
            // filled, and the stored PayOut is not recomputed.
            if (employeeTarget.AchievementStatusCode.HasValue)
            {
                var targetAchievementStatus = achievementStatusList
                    .FirstOrDefault(x => x.TargetAchievementStatusCode == employeeTarget.AchievementStatusCode);

                employeeTarget.AchievementStatusName = CurrentLanguage is Languages.Arabic ? targetAchievementStatus.Arabic_Name : targetAchievementStatus.Name;
                return employeeTarget;
            }

            // HowToMeasureCode 1 means higher is better and 2 means lower is better;
            // TargetValueTypeCode 1 compares dates and 2 compares numbers. Any other combination
            // leaves the status as it was.
            if (employeeTarget.HowToMeasureCode == 1 && employeeTarget.TargetValueTypeCode == 2)//FigureNumeric
            {
                CheckFigureNumeric(employeeTarget);
            }
            else if (employeeTarget.HowToMeasureCode == 1 && employeeTarget.TargetValueTypeCode == 1)//FigureDate
            {
                CheckFigureDate(employeeTarget);
            }
            else if (employeeTarget.HowToMeasureCode == 2 && employeeTarget.TargetValueTypeCode == 2)//SavingNumeric
            {
                CheckSavingNumeric(employeeTarget);
            }
            else if (employeeTarget.HowToMeasureCode == 2 && employeeTarget.TargetValueTypeCode == 1)//SavingDate
            {
                CheckSavingDate(employeeTarget);
            }

            var achievementStatus = achievementStatusList
                .FirstOrDefault(x => x.TargetAchievementStatusCode == employeeTarget.AchievementStatusCode);

            // Payout is the status factor times the contribution rate, rounded to two decimals;
            // e.g. factor 0.75 and rate 20 give 15.00.
            employeeTarget.PayOut = Math.Round((achievementStatus.Factor * employeeTarget.ContributionRate), 2);
            employeeTarget.AchievementStatusName = CurrentLanguage is Languages.Arabic ? achievementStatus.Arabic_Name : achievementStatus.Name;

            return employeeTarget;
        }

        /// <summary>
        /// Higher-is-better bands with lower below target below upper, each band closed below and
        /// open above. E.g. lower 50, target 80, upper 100: 60 gives 2, 85 gives 3, 100 gives 1, 40
        /// gives 4. A null achievement fails every lifted comparison and falls to 4.
        /// </summary>
        private static void CheckFigureNumeric(EmployeeTargetModel employeeTarget)
        {
            // Bounds are parsed back from the strings built in GetEmployeeTarget, so they must
            // hold whole numbers for Convert.ToInt32.
            if (employeeTarget.AchievementNumeric >= Convert.ToInt32(employeeTarget.LowerValue) && employeeTarget.AchievementNumeric < Convert.ToInt32(employeeTarget.TargetValue))//Partially Achieved
            {
                employeeTarget.AchievementStatusCode = 2;
            }
            else if (employeeTarget.AchievementNumeric >= Convert.ToInt32(employeeTarget.TargetValue) && employeeTarget.AchievementNumeric < Convert.ToInt32(employeeTarget.UpperValue))//Target Achieved
            {
                employeeTarget.AchievementStatusCode = 3;
            }
            else if (employeeTarget.AchievementNumeric >= Convert.ToInt32(employeeTarget.UpperValue))//Upper Achieved
            {
                employeeTarget.AchievementStatusCode = 1;
            }
            else
            {
                employeeTarget.AchievementStatusCode = 4;
            }
        }

        /// <summary>
        /// Same bands as CheckFigureNumeric applied to dates, so a later date ranks higher; a null
        /// achievement date falls to 4.
        /// </summary>
        private static void CheckFigureDate(EmployeeTargetModel employeeTarget)
        {
            if (employeeTarget.AchievementDate >= Convert.ToDateTime(employeeTarget.LowerValue) && employeeTarget.AchievementDate < Convert.ToDateTime(employeeTarget.TargetValue))//Partially Achieved
            {
                employeeTarget.AchievementStatusCode = 2;
            }
            else if (employeeTarget.AchievementDate >= Convert.ToDateTime(employeeTarget.TargetValue) && employeeTarget.AchievementDate < Convert.ToDateTime(employeeTarget.UpperValue))//Target Achieved
            {
                employeeTarget.AchievementStatusCode = 3;
            }
            else if (employeeTarget.AchievementDate >= Convert.ToDateTime(employeeTarget.UpperValue))//Upper Achieved
            {
                employeeTarget.AchievementStatusCode = 1;
            }
            else
            {
                employeeTarget.AchievementStatusCode = 4;
            }
        }

        /// <summary>
        /// Lower-is-better mirror of CheckFigureNumeric, where lower is the largest bound and upper
        /// the smallest. E.g. lower 100, target 80, upper 60: 90 gives 2, 70 gives 3, 60 gives 1,
        /// 120 gives 4.
        /// </summary>
        private static void CheckSavingNumeric(EmployeeTargetModel employeeTarget)
        {
            if (employeeTarget.AchievementNumeric <= Convert.ToInt32(employeeTarget.LowerValue) && employeeTarget.AchievementNumeric > Convert.ToInt32(employeeTarget.TargetValue))//Partially Achieved
            {
                employeeTarget.AchievementStatusCode = 2;
            }
            else if (employeeTarget.AchievementNumeric <= Convert.ToInt32(employeeTarget.TargetValue) && employeeTarget.AchievementNumeric > Convert.ToInt32(employeeTarget.UpperValue))//Target Achieved
            {
                employeeTarget.AchievementStatusCode = 3;
            }
            else if (employeeTarget.AchievementNumeric <= Convert.ToInt32(employeeTarget.UpperValue))//Upper Achieved
            {
                employeeTarget.AchievementStatusCode = 1;
            }
            else
            {
                employeeTarget.AchievementStatusCode = 4;
            }
        }

        /// <summary>
        /// Lower-is-better bands on dates, so an earlier date ranks higher, with the same inclusive
        /// and exclusive edges as CheckSavingNumeric.
        /// </summary>
        private static void CheckSavingDate(EmployeeTargetModel employeeTarget)
        {
            if (employeeTarget.AchievementDate <= Convert.ToDateTime(employeeTarget.LowerValue) && employeeTarget.AchievementDate > Convert.ToDateTime(employeeTarget.TargetValue))//Partially Achieved
            {
                employeeTarget.AchievementStatusCode = 2;
            }
            else if (employeeTarget.AchievementDate <= Convert.ToDateTime(employeeTarget.TargetValue) && employeeTarget.AchievementDate > Convert.ToDateTime(employeeTarget.UpperValue))//Target Achieved
            {
                employeeTarget.AchievementStatusCode = 3;
            }
            else if (employeeTarget.AchievementDate <= Convert.ToDateTime(employeeTarget.UpperValue))//Upper Achieved
            {
                employeeTarget.AchievementStatusCode = 1;
            }
            else
            {
                employeeTarget.AchievementStatusCode = 4;
            }
        }
        #endregion Index

        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15318, 15319 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and must decrypt to integers, or
            // Convert.ToInt32 throws.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var response = await _apiWorkFlowService.GetTargetRequest(model.MasterRequestCode);
            var request = response.Response;

            // The step number comes from the signature row matching the decrypted id, or 0 when
            // the request has no such row.
            var mrs = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = mrs?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            // Employee details are read straight from the database, while the request itself comes
            // through the workflow API.
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeInfo = employeeRepository.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault(), null);
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            ViewBag.RequestModel = request;

            var requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var type = requestTypeResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = type.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = type.SignatureApprovedCommentMandatory;

            return PartialView(model);
        }

        /// <summary>
        /// Both lists arrive as JSON and are deserialized by JsonFilter into the parameters named
        /// here.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15319 })]
        [JsonFilter(Param = nameof(lstRequestSignatureModel), JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        [JsonFilter(Param = nameof(lstEmployeeTarget), JsonDataType = typeof(List<EmployeeTargetModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel,
            List<EmployeeTargetModel> lstEmployeeTarget, bool fromSaveIndex)
        {
            bool anyException = false;
            bool anySaved = false;

            // One unanswered signature rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    failed = false,
                    Message = ValidationMessageRes.SelectAnotherOption
                });
            }

            // Each request is handled on its own, so an exception on one is logged and the loop
            // moves on to the rest.
            foreach (ApiMasterRequestsSignatureModel model in lstRequestSignatureModel)
            {
                try
                {
                    var requestResponse = await _apiWorkFlowService.GetTargetRequest(model.MasterRequestCode);
                    var request = requestResponse.Response;

                    #region Exit Process

                    // Approved value 4 writes the posted row values onto the request lines without
                    // recording a signature. Every request line needs a posted row with the same
                    // TargetRequestCode.
                    if (model.Approved == 4)
                    {
                        request.TargetRequestNavigations.ForEach(x =>
                        {
                            var empl = lstEmployeeTarget.FirstOrDefault(w => w.TargetRequestCode == x.TargetRequestCode);
                            x.PayOut = empl.PayOut.GetValueOrDefault();
                            x.AchievementStatusCode = empl.AchievementStatusCode;
                            x.IsApproved = empl.IsApproved;
                            x.IsWaived = empl.IsWaived;
                            x.ApprovedComment = empl.ApprovedComment;
                        });

                        await _apiWorkFlowService.UpdateTargetRequest(request);
                        anySaved = true;
                        continue;
                    }

                    #endregion Exit Process

                    #region Sign Process

                    else if (model.Approved != 0)
                    {
                        bool status = false;

                        // Queried before SaveSignature, so it reflects only signatures made
                        // earlier, not the one being saved now.
                        var isHaveAnySignatureDoneResponse = await _apiWorkFlowService.CheckHaveAnySignatureDone(model.MasterRequestCode);
                        var isHaveAnySignatureDone = isHaveAnySignatureDoneResponse.Response;
                        var canUpdate = true;

                        // The sign time is the client's local time, stored with its Hijri
                        // equivalent.
                        var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                        model.SetFactorBeforeSaveSig(clientDateTime, clientDateTime.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                        var saveSigResponse = await _apiWorkFlowService.SaveSignature(model);
                        var codeReturned = saveSigResponse.Response;
                        status = saveSigResponse.IsSucceded;

                        // From the index screen, lines already touched by an earlier signature are
                        // left alone. Otherwise the rows are rebuilt on the server with computed
                        // statuses and payouts rather than taken from the client. Outside the
                        // index screen the posted rows are used as sent.
                        if (fromSaveIndex & isHaveAnySignatureDone)
                            canUpdate = false;
                        else if (fromSaveIndex && !isHaveAnySignatureDone)
                        {
                            var employeeTargetLst = await GetEmployeeTarget(request.EmployeeCode.GetValueOrDefault(), request.TargetRequestNavigations);
                            lstEmployeeTarget = employeeTargetLst;
                        }

                        // Lines are only updated after the signature itself is saved, so a failed
                        // signature never changes the request's targets.
                        if (status && canUpdate)
                        {
                            request.TargetRequestNavigations.ForEach(x =>
                            {
                                var emp = lstEmployeeTarget.FirstOrDefault(w => w.TargetRequestCode == x.TargetRequestCode);
                                x.PayOut = emp.PayOut.GetValueOrDefault();
                                x.AchievementStatusCode = emp.AchievementStatusCode;
                                x.IsApproved = emp.IsApproved;
                                x.IsWaived = emp.IsWaived;
                                x.ApprovedComment = emp.ApprovedComment;
                            });

                            await _apiWorkFlowService.UpdateTargetRequest(request);
                        }

                        // The outcome counts only the signature save; the later update of the
                        // request lines does not affect either flag.
                        if (!status)
                            anyException = true;
                        else
                            anySaved = true;
                    }

                    #endregion Sign Process
                }
                catch (Exception ex)
                {
                    // The full exception is logged and the batch keeps going; the failure only
                    // shows in the final message.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Target Request Signature Error", false);
                }
            }

            // Total failure means at least one error and nothing saved. An empty list sets neither
            // flag and reaches the success reply below.
            if (anyException && !anySaved)
                return Json(new { failed = false, Message = ValidationMessageRes.SaveFailed }); // save failure

            // The workflow hub is started once after the batch whenever anything may have been
            // saved, not once per request.
            StartWorkFlowHub(RequestTypeEnum);

            // Some requests saved and others failed, so the partial-success message is returned.
            if (anyException)
                return Json(new { failed = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            return Json(new { failed = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        #endregion Save
    }
}
