/*
 * MVC controller for promotion requests in the workflow area. Most actions call the injected
 * workflow API service, which runs requests under the header set in the constructor. Grid reads
 * convert Kendo paging to and from the API's paging types. Write actions return JSON with
 * IsSucceded and Message, and fall back to resource messages when the API message is empty. Save,
 * and successful Delete and Cancel, then call StartWorkFlowHub. The Save GET action builds its
 * form model from an existing request's details, or from the current user's employee record for a
 * new request; the bulk appraisal action reads lookup and employee repositories directly.
 */
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using NodaTime;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using DALTATO.Integration;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for one request type, fixed by the constants below; permission attributes guard
    /// most actions, while some actions check privileges in code instead.
    /// </summary>
    public class PromotionRequestApiController : WorkFlowBaseController
    {
        #region Variables

        /// <summary>
        /// Remote workflow service that every action here except the bulk appraisal action uses for
        /// reads and writes.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        /// <summary>
        /// Request type passed to StartWorkFlowHub after writes; its integer form below goes to the
        /// service calls and to the header data.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.Promotion;
        const int RequestTypeInt = (int)RequestTypeEnum;
        #endregion Variables

        #region Constructors

        public PromotionRequestApiController(IApiWorkFlowService apiWFService, IIntegrationManager integrationManager)
        {
            _apiWFService = apiWFService;
            // Header data for this request type is set on the service's integration manager before
            // any action runs, so the service calls made by the actions use it.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion Constructors

        #region Actions

        //Get: PromotionRequset.
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeLevels.ViewPromotionRequest })]
        public async Task<ActionResult> Index()
        {
            // Loads the request-type settings; a null result renders the view with the failure
            // model instead of the normal page.
            var resultRequestType = await _apiWFService.GetRequestType(RequestTypeInt);
            if (resultRequestType is null)
            {
                return View(ApiResponseFailure);
            }
            var requestType = resultRequestType.Response;
            // The request type's print setting is passed to the view through ViewBag.
            ViewBag.RequestTypeRepoPrint = requestType.RequsetPrint;
            return View();
        }

        //POST: Read Promotion RequestS.
        public async Task<ActionResult> PromotionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The search is always scoped to the signed-in user, whatever user the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // The UI's search date fields are copied into the request-date fields, which the API
            // search reads.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            // Kendo page, size and sort settings are translated into the API's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var searchResult = await _apiWFService.GetSearchPromotionRequest(searchModel);

            PagingResult<PromotionRequestGridModel> result = searchResult.Response;
            // A null response becomes an empty paging result, so the grid gets an empty data set
            // rather than a null.
            if(result is null)
            {
                result = new PagingResult<PromotionRequestGridModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        //GET: Create Or Edit PromotionRequests.
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeLevels.AddPromotionRequest, (int)PrivilegeLevels.EditPromotionRequest })]
        public async Task<ActionResult> Save(int? id)
        {
            //Get Client Date 
            var clientDateTime = GetClientDateTime();

            // One model serves both edit (id present) and add (id absent); the view uses the same
            // fields in both cases.
            ApiPromotionRequestModel model;
            if (id.HasValue)
            {
                // Edit path: the stored request and its employee info come from a single details
                // call.
                var detailsResult = await _apiWFService.GetPromotionRequestDetails(id.GetValueOrDefault());
                PromotionRequestCustomDetailsModel  requestDetails = detailsResult.Response;
                model = requestDetails.PromotionRequest;
                // Modification stamps use the client date; each date field has a Hijri string
                // counterpart filled from the same date.
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);

                ApiTrackModel trackResult = (await _apiWFService.GetEmployeeTrack(model.EmployeeCode, RequestTypeInt, false)).Response;
                // Track name is chosen by UI language, Arabic or English; a missing track id
                // becomes 0.
                model.TrackName = CurrentLanguage == Languages.Arabic ? trackResult.TrackName : trackResult.TrackNameEn;
                model.TrackCode = trackResult.TrackId.GetValueOrDefault();

                // Employee display fields come from the details response, not from a fresh
                // employee lookup as in the add path.
                EmployeeModel empInfo = requestDetails.EmployeeInfo;
                model.PositionName = empInfo.PositionName;
                model.LevelName = empInfo.LevelName;
                model.GeneralTypeName = empInfo.GeneralTypeName;
                model.LocationName = empInfo.LocationName;
                model.OldSectionCode = empInfo.SectionName;
                model.HiringDate = empInfo.HiringDate;
                model.HiringDateHijri = empInfo.HiringDateHijri;

                // Editing is locked when any approval exists, when the main type is not Promotion,
                // or when the current user did not create the request; for example, another user's
                // unapproved promotion request still opens read-only.
                if (model.HaveAnyApproval || model.MainType != (byte)MainType.Promotion || model.CreatedBy !=CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }
            }

            else
            {
                //Add.
                model = new ApiPromotionRequestModel();
                // Add path: a new request starts as a Promotion with department and HR approval
                // both pending.
                model.MainType = (byte)MainType.Promotion;
                model.DepartmentApproval = (byte)Status.Pendding;
                model.HRApproval = (byte)Status.Pendding;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = clientDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.EffectDate = clientDateTime;
                model.EffectDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                // An employee code missing from the user becomes 0, and the block below is
                // skipped, so the form opens with only the base defaults.
                model.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();

                if (CurrentUser.EmployeeCode.HasValue)
                {
                    ApiTrackModel trackResult = (await _apiWFService.GetEmployeeTrack(model.EmployeeCode, RequestTypeInt, false)).Response;
                    model.TrackName = CurrentLanguage == Languages.Arabic ? trackResult.TrackName : trackResult.TrackNameEn;
                    model.TrackCode = trackResult.TrackId.GetValueOrDefault();
                    // The track's budget-overload flag is set only on the add path.
                    model.IsOverloadBudgetTrack = trackResult.IsOverloadBudget;


                    // Current employee data fills both the display fields and the default target
                    // codes below, so with no changes the target section, location, position and
                    // level equal the current ones.
                    EmployeeModel empInfo = (await _apiWFService.GetEmployeeInfo(model.EmployeeCode)).Response;
                    model.PositionName = CurrentLanguage == Languages.Arabic ? empInfo.PositionNameAr : empInfo.PositionName;
                    model.CurrentPositionCode = empInfo.PositionCode;
                    model.LevelName = empInfo.LevelName;
                    model.GeneralTypeName = empInfo.GeneralTypeName;
                    model.LocationName = empInfo.LocationName;
                    model.OldSectionCode = empInfo.SectionName;
                    model.HiringDate = empInfo.HiringDate;
                    model.HiringDateHijri = empInfo.HiringDateHijri;

                    //Default Values.
                    model.SectionCode = empInfo.SectionCode ?? model.OldSectionCode;
                    model.LocationCode = empInfo.LocationCode;
                    model.PositionCode = empInfo.PositionCode;
                    model.LevelCode = empInfo.LevelCode;
                    model.PositionCode = empInfo.PositionCode;
                    model.GeneralTypeCode = empInfo.GeneralTypeCode;
                }
            }

            // Lookups for salary items, basis and condition categories; in add mode the id passed
            // is 0.
            PromotionRequestCommonDataModel commonDataResult = (await _apiWFService.GetCommonDataPromotion(id.GetValueOrDefault())).Response;
            ViewBag.allSalaryDetails = commonDataResult.SalaryItemDetail;
            ViewBag.Basis = commonDataResult.Basis;
            ViewBag.ConditionCategory = commonDataResult.ConditionCategory;

            var currenciesResult =  await _apiWFService.GetCurrencies();
            ViewBag.Currencies = currenciesResult.Response;

            // AJAX requests get the partial view for a popup; other requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        //POST: Insert OR Edit Promotion Request.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeLevels.SavePromotionRequest })]
        public async Task<ActionResult> Save(ApiPromotionRequestModel model)
        {
            //Check Model State
            if (!ModelState.IsValid)
            {
                // Invalid input is returned as JSON errors before any API call is made.
                return Json(new { IsSucceded = false, Message = GetModelError() });
            }

            WebApiResponse<ApiPromotionRequestModel> result;
            var saveSucceeded = false;
            var message = string.Empty;


            //Add and Update
            if (model.PromotionRequestCode == null)
            {
                result = await _apiWFService.AddPromotionRequest(model);

            }
            else
            {
                result = await _apiWFService.EditPromotionRequest(model, model.PromotionRequestCode.GetValueOrDefault());
            }

            saveSucceeded = result.IsSucceded;
            if (saveSucceeded)
            {
                // An API message, when present, takes priority over the generic success or failure
                // text.
                message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveSuccess : result.Message;
            }

            else
            {
                message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveFailed : result.Message;
            }

            //Finalize 
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { IsSucceded = saveSucceeded, Message = message });
        }


        //POST: Delete Promotion Request.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeLevels.DeletePromotionRequest })]
        public async Task<ActionResult> Delete(int id)
        {
            bool deleteSucceeded;
            string message;
            try
            {
                // Failures reported by the API and thrown exceptions both end in a JSON failure;
                // only exceptions are logged, with the generic error text returned.
                var resultRemove = await _apiWFService.RemovePromotionRequest(id);

                //Delete Failed.
                if (!resultRemove.IsSucceded)
                {
                    deleteSucceeded = false;
                    message = string.IsNullOrEmpty(resultRemove.Message) ? ValidationMessageRes.DeleteFailed : resultRemove.Message;
                }
                else
                {
                    deleteSucceeded = true;
                    message = string.IsNullOrEmpty(resultRemove.Message) ? ValidationMessageRes.DeleteSuccess : resultRemove.Message;
                }
            }

            catch (Exception ex)
            {
                deleteSucceeded = false;
                message = ValidationMessageRes.GeneralError;

                //Write Exception to log.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Api, "Delete Promotion Request Error");
            }

            // Workflow hub is notified only after a successful delete.
            if (deleteSucceeded)
            { //Finalize.
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { IsSucceded = deleteSucceeded, Message = message });
        }

        //POST: Cancel Promotion Request.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeLevels.CancelPromotionRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool saveSucceeded;
            string message = string.Empty;
            GetClientDateTime();

            

            try
            {

                // Cancel follows the same pattern as Delete: API result, message fallback, logged
                // exception, and a hub call only on success.
                var resultCancel = await _apiWFService.CancelPromotionRequest(id);

                //Save Failed.
                if (!resultCancel.IsSucceded)
                {
                    saveSucceeded = false;
                    message = string.IsNullOrEmpty(resultCancel.Message) ? WFCommonRes.CancelRequestFailed : resultCancel.Message;
                }
                else
                {
                    saveSucceeded = true;
                    // Default success text is a resource specific to cancelled requests.
                    message = string.IsNullOrEmpty(resultCancel.Message) ? WFCommonRes.RequestCancelSaveSuccessWithSendingEmail : resultCancel.Message;
                }
            }

            catch (Exception ex)
            {
                saveSucceeded = false;
                message = ValidationMessageRes.GeneralError;

                //Write Exception to log.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Api, "Cancel Promotion Request Error");
            }

            if (saveSucceeded)
            { //Finalize.
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { IsSucceded = saveSucceeded, Message = message });
        }

        //POST: Confirm Approval.
        [HttpPost]
        public  async Task<ActionResult> ConfirmApproval(int id)
        {
            // Privilege is checked in code rather than by attribute; a user without HR approval
            // rights gets the unauthorized view, not JSON.
            if (!CheckAuthorization((int)WorkFlowPrivileges.HRApproval))
                return View(UnAuthorized);

            bool saveSucceeded;
            string message;

            try
            {
                var clientDateTime = GetClientDateTime();

                // Current request is loaded first and sent back whole with only the HR approval
                // fields changed, so its other stored values go back with it.
                var promotionRequestById = await _apiWFService.GetPromotionRequest(id);
                var promotionRequest = promotionRequestById.Response;

                promotionRequest.HRApproval = (byte)Status.Approved;
                promotionRequest.HRApprovalUserCode = CurrentUser.UserCode;
                // Approval user and client date, with its Hijri form, are stamped together with
                // the Approved status.
                promotionRequest.HRApprovalDate = clientDateTime;
                promotionRequest.HRApprovalDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);

                var resultConfirm = await _apiWFService.ConfirmPromotionApproval(promotionRequest);
                if (resultConfirm.IsSucceded)
                {
                    saveSucceeded = true;
                    message = string.IsNullOrEmpty( resultConfirm.Message) ? ValidationMessageRes.SaveSuccess : resultConfirm.Message;
                }
                else
                {
                    saveSucceeded = false;
                    message = string.IsNullOrEmpty(resultConfirm.Message) ? ValidationMessageRes.SaveFailed : resultConfirm.Message;
                }

            }

            catch (Exception ex)
            {
                saveSucceeded = false;
                message = ValidationMessageRes.GeneralError;

                //Write Exception to log.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Api, "Confirm Approval Request Error");
            }

            // No workflow hub call follows confirmation, unlike Save, Delete and Cancel.
            return Json(new { IsSucceded = saveSucceeded, Message = message });

        }

        //GET: PromotionRequestSigantures.
        public async Task<ActionResult> PromotionRequestSignatures(int id)
        {
            // Signature list is passed to the view as returned; AJAX callers get the partial.
            var signaturesResultById = await _apiWFService.GetPromotionRequestSignatures(id);
            List<ApiPromotionRequestSignatureModel> data = signaturesResultById.Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(data);
            }
            return View(data);
        }

        //GET: Details.
        public async Task<ActionResult> Details(int id)
        {
            var detailsResult = await _apiWFService.GetPromotionRequestDetails(id);
            var model = detailsResult.Response;
            var promotionRequest = model.PromotionRequest;
            // Position name is taken from the details' Position object in the UI language.
            promotionRequest.PositionName = CurrentLanguage == Languages.Arabic ? model.Position.Arabic_Name : model.Position.Name;
            // Hiring dates come from the request's employee navigation object.
            promotionRequest.HiringDate = promotionRequest.EmployeesCodeNavgation.HiringDate;
            promotionRequest.HiringDateHijri = promotionRequest.EmployeesCodeNavgation.HiringDateHijri;

            if (Request.IsAjaxRequest())
            {
                return PartialView(promotionRequest);
            }
            return View(promotionRequest);
        }

        [HttpPost]
        public async Task<ActionResult> GetNewAmountTotal(int promotionRequestCode)
        {
            // Default result is kept for non-positive codes, so a request that has not been saved
            // yet gets the default totals without an API call.
            GetNewAmountTotal result = new GetNewAmountTotal();
            if (promotionRequestCode > 0)
            {
                var getNewAmountFuncResult = await _apiWFService.GetNewAmountTotalFunc(promotionRequestCode);
                result = getNewAmountFuncResult.Response;
            }
            // Four totals are returned: new and effect amounts, each with its currency.
            return Json(new { totalNewAmount = result.totalNewAmount, totalEffectAmount = result.totalEffectAmount, totalNewAmountCurrency = result.totalNewAmountCurrency, totalEffectAmountCurrency = result.totalEffectAmountCurrency });
        }

        //GET: Report.
        public async Task<ActionResult> ReportPromotionRequestDetails(long id,int trackId)
        {
            // Track is loaded only to pass its budget-overload flag to the shared Report view,
            // along with the request code.
            var detailResult = await _apiWFService.GetTrackById(trackId);
            ViewBag.PromotionRequestCode = id;
            ViewBag.IsOverloadBudget = detailResult.Response.IsOverloadBudget;
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            return View("Report");
        }


        [HttpPost]
        public async Task<ActionResult> AddPromotionCalculatedFromAppraisal(PromotionCalculatedFromAppraisalModel promotionCalculatedFromAppraisalModel)
        {
            // Privilege is checked through CommonHelper; failure returns the unauthorized view.
            if (!(CommonHelper.CheckAuthorization((int)PrivilegeLevels.EmployeePromotionsCalculationSalariesFromAppraisal)))
            {
                return View(UnAuthorized);
            }

            // This action uses local repositories on ConnectionString instead of the API service
            // to get the lookup and employee data.
            LookupRepository repo = new LookupRepository(ConnectionString, CurrentLanguage);
            // One promotion reason, the one set up for appraisals, is applied to every request
            // created below.
            var resonAppbanrisal = repo.GetPromotionResonForApparisal();

            var promotionReson = resonAppbanrisal.PromotionReasonCode;
            var trackCode = promotionCalculatedFromAppraisalModel.TrackCode;
            var listCalculationAnnualIncreasesFromViewModel = promotionCalculatedFromAppraisalModel.ListCalculatingAnnualIncreases;

            var anyException = false;
            try
            {

                var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                // All employees in the submitted list are fetched in one query and matched per row
                // below.
                var employees = employeeRepo.GetEmployeesByEmpCodesList(listCalculationAnnualIncreasesFromViewModel.Select(p => p.EmployeeCode).ToList());


                var clientDateTime = GetClientDateTime();
                // Hijri form of the client date is computed once and shared by every row.
                string clientDateTimeHr = DateUtilities.ConvertDateToHijri(clientDateTime);

                // Each row creates its own request; a row's failure or exception only sets the
                // flag, so the remaining rows are still processed.
                foreach (var emp in listCalculationAnnualIncreasesFromViewModel)
                {
                    try
                    {

                    // Each request has a single old-band detail line: current salary as OldAmount
                    // and salary after bonus as NewAmount.
                    var promotionRequestDetail = new PromotionRequestDetailModel
                    {
                        BandCode = (byte)SalaryBandClassification.Old,
                        OldAmount = (decimal)emp.Salary,
                        NewAmount =(decimal) emp.SalaryAfterBonus,
                    };

                    var promotionRequestdetailList = new List<PromotionRequestDetailModel>();
                    promotionRequestdetailList.Add(promotionRequestDetail);

                    // When no fetched employee matches the row, empInfo is null; reading its
                    // fields below throws, and the inner catch marks that row as failed.
                    var empInfo = employees.Where(p => p.EmployeeCode == emp.EmployeeCode).FirstOrDefault();

                    //Add.
                    var apiPromotionRequestModel = new ApiPromotionRequestModel
                    {
                        MainType = (byte)MainType.Promotion,
                        DepartmentApproval = (byte)Status.Pendding,
                        HRApproval = (byte)Status.Pendding,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientDateTime,
                        CreationDateHijri = clientDateTimeHr,
                        EffectDate = clientDateTime,
                        EffectDateHijri = clientDateTimeHr,
                        EmployeeCode = emp.EmployeeCode,
                        TrackCode = trackCode,
                        IsFromAppraisal = true,
                        SectionCode = empInfo.SectionCode,
                        CurrentPositionCode = empInfo.PositionCode,
                        OldSectionCode = empInfo.SectionCode,
                        HiringDate = empInfo.HiringDate,
                        HiringDateHijri = empInfo.HiringDateHijri,
                        LocationCode = empInfo.LocationCode,
                        PositionCode = empInfo.PositionCode,
                        PromotionReasonCode = promotionReson,
                        LevelCode = empInfo.LevelCode,
                        PromotionRequestDetailNavigation = promotionRequestdetailList,


                    };

                    // Each new request goes through the same API add call that the Save action
                    // uses.
                    var addResult = await _apiWFService.AddPromotionRequest(apiPromotionRequestModel);
                    if (!addResult.IsSucceded)
                    {
                        anyException = true;
                    }
                    }
                    catch (Exception)
                    {
                        anyException = true;
                    }
                }
            }
            catch (Exception)
            {
                // Outer catch covers failures before the loop, such as the employee query.
                anyException = true;
            }

            // IsSucceded is true in both outcomes; only the message shows that some rows failed,
            // for example one failed row out of three.
            if (anyException) 
            {
                return Json(new { IsSucceded = true, Message = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });
            }


            return Json(new { IsSucceded = true, Message = ValidationMessageRes.SaveSuccess });

        }

        //Read: Get EmployeeSalaryDetailsRead.
        public async Task<ActionResult> EmployeeSalaryDetails_Read([DataSourceRequest] DataSourceRequest request, int? empcode, int promotionRequestCode)
        {
            var model = new List<SalaryItemModel>();

            //In case of add and no employee selected.
            if (!empcode.HasValue || (promotionRequestCode == 0 && !empcode.HasValue) || !CheckAuthorization((int)PrivilegeLevels.ViewPromotionRequest))
            {
                return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            var empSalaryDetails = await _apiWFService.GetPromotionEmpSalaryDetails(empcode.GetValueOrDefault(),promotionRequestCode);
            // A failed API response leaves the empty list in place.
            if (empSalaryDetails.IsSucceded)
            {
                model = empSalaryDetails.Response;
            }
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        //Read: Get Position Conditions.
        public async Task<ActionResult> gridPositionCondition_Read([DataSourceRequest] DataSourceRequest request, string positionCode, int? promotionRequestCode)
        {
            // Without a position code the grid gets a JSON null, not an empty result.
            if (string.IsNullOrEmpty(positionCode))
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            var result = await _apiWFService.GetPositionCondition(positionCode, promotionRequestCode);
            List<PromotionRequestConditionModel> positionConditions = result.Response;
            // A null response becomes an empty list, so ToDataSourceResult has a list to page.
            if(positionConditions is null)
            {
                positionConditions =new List<PromotionRequestConditionModel>();
            }

            return Json(positionConditions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> gridPromotionPenalty_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode)
        {
            // Without an employee code the grid gets a JSON null.
            if (!employeeCode.HasValue)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            var penaltiesResult = await _apiWFService.GetPromotionPenalty(employeeCode.GetValueOrDefault());
            var penalties = penaltiesResult.Response;
            return Json(penalties.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetPromotionReasons()
        {
            var promotionReasonsResult = await _apiWFService.GetPromotionReasons();
            // A failed call returns JSON null to the client instead of a partial list.
            var result = promotionReasonsResult.IsSucceded ? promotionReasonsResult.Response : null;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion Actions
    }
}
