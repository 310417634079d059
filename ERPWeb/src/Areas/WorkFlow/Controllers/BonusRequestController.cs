/*
 * Serves the bonus-request screens of the workflow area and passes each grid query, save, delete,
 * cancel and lookup through the injected workflow API service, returning views or JSON to the
 * client. The constructor stamps header data for the bonus request type onto the service's
 * integration manager, so every later call in the controller goes out with that header. The save
 * paths set request type, bonus month and year, and track on the model, then choose between edit
 * and add depending on whether MasterRequestCode is set. Save, cancel and delete call
 * StartWorkFlowHub(RequestTypeEnum) once they finish, on the conditions noted at each call. Bulk
 * saves run one API call per employee or appraisal row, reusing or rebuilding the model each time.
 */
#region Usings
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

#endregion Usings

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class BonusRequestController : WorkFlowBaseController
    {
        #region Props

        /// <summary>
        /// Fixed request type for this controller; every search, save and track lookup below uses
        /// it to scope the work to bonus requests.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.BonusRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum; //15;
        /// <summary>
        /// Shared API client; its integration manager's header data is set once in the constructor
        /// and relied on by every action.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;

        public BonusRequestController(IApiWorkFlowService apiWfService)
        {
            _apiWFService = apiWfService;
            // Header data is assigned before any action runs, so calls made through the service
            // carry the bonus request type without each action setting it.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion Props

        #region Actions

        [Audit()]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { WFSecurityPrivilegeIDs.BonusSearch })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> BonusRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User code and request type are overwritten on the server, so whatever the client
            // posted for these fields is ignored and the grid only shows the current user's bonus
            // requests.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            // A null API response becomes an empty paging result, so the grid gets an empty data
            // set instead of a failed conversion.
            var result = (await _apiWFService.GetSearchBonusRequest(searchModel)).Response
                ?? new PagingResult<BonusRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { WFSecurityPrivilegeIDs.BonusAdd, WFSecurityPrivilegeIDs.BonusEdit })]
        public async Task<ActionResult> Save(int? id, bool addEmployees = false)
        {
            var clientTime = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            // With an id the stored request is loaded and prepared for editing; without one a new
            // request is built for the current user.
            if (id != null)
            {
                model = (await _apiWFService.GetBonusRequest(id.Value)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode,
                    clientTime,
                    DateUtilities.ConvertDateToHijri(clientTime),
                    CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode,
                    CurrentUser.EmployeeCode,
                    clientTime,
                    DateUtilities.ConvertDateToHijri(clientTime));

                // New requests get an empty bonus navigation object so the form and the POST save
                // can set BonusMonth, BonusYear and the other bonus fields on it.
                model.BonusesRequestNavigations = new BonusRequestModel();

                // get track depend on employee
                if (CurrentUser.EmployeeCode != null)
                {
                    // Track and cost center are prefilled only when the user has an employee code;
                    // if the API returns nothing the fields stay as the factory left them.
                    var apiModel = (await _apiWFService.GetEmployeeTrackAndCostCenter(model.EmployeeCode.GetValueOrDefault(), RequestTypeInt)).Response;
                    if (apiModel != null)
                    {
                        model.TrackName = CurrentLanguage == Languages.Arabic ? apiModel.TrackName : apiModel.TrackNameEn;
                        model.TrackCode = apiModel.TrackId.GetValueOrDefault();
                        model.CostCenter = apiModel.CostCenter;
                    }
                }
            }
            // The same model feeds one of two partial views; addEmployees picks the multi-employee
            // form.
            if (addEmployees)
            {
                return PartialView("AddBonusEmployees", model);
            }
            else
            {
                return PartialView(model);
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3269 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }

            string message = string.Empty;
            model.RequestTypeCode = RequestTypeInt;

            #region Check if save add is with list of Employee Codes

            // Captured before the loop because MasterRequestCode is overwritten per employee, and
            // this flag decides whether it must be cleared each time.
            var isAdd = model.MasterRequestCode == null;

            List<int> employeeList = new List<int>();
            bool status = false;

            bool isFromListEmp = false;
            bool getCostCenterForEmployee = false;

            var response = new WebApiResponse<MasterRequestPostResponseModel>();

            // A non-empty comma-separated EmployeeCodes string switches to bulk mode, for example
            // "12,34" gives two saves for employees 12 and 34; otherwise only the single
            // EmployeeCode is saved, with 0 when it is null.
            if (!string.IsNullOrEmpty(model.EmployeeCodes))
            {
                isFromListEmp = true;
                employeeList = model.EmployeeCodes.Split(',').Select(int.Parse).ToList();
                // A blank cost center in bulk mode means each employee's own cost center is taken
                // from the track lookup instead of one shared value.
                if (string.IsNullOrEmpty(model.CostCenter))
                {
                    getCostCenterForEmployee = true;
                }
            }
            else
            {
                employeeList.Add(model.EmployeeCode.GetValueOrDefault());
            }

            #endregion Check if save add is with list of Employee Codes

            #region save BonusRequest

            try
            {
                foreach (var employeeCode in employeeList)
                {
                    // In bulk mode the single model object is reused, so employee, track and
                    // possibly cost center are reassigned for each code before it is sent.
                    if (isFromListEmp)
                    {
                        if (isAdd)
                        {
                            // Clearing the code on each pass of an add keeps the branch below on
                            // AddBonusRequest, so each employee is sent as a new request.
                            model.MasterRequestCode = null;
                        }
                        model.EmployeeCode = employeeCode;
                        var apiModel = (await _apiWFService.GetEmployeeTrackAndCostCenter(model.EmployeeCode.GetValueOrDefault(), RequestTypeInt)).Response;
                        if (apiModel != null)
                        {
                            // get the Track name to show in Error Msg
                            model.TrackName = CurrentLanguage == Languages.Arabic ? apiModel.TrackName : apiModel.TrackNameEn;
                            model.TrackCode = apiModel.TrackId.GetValueOrDefault();

                        }
                        else
                        {
                            // Track fields are reset when the lookup returns nothing so a previous
                            // employee's track is not carried over to this one.
                            model.TrackName = null;
                            model.TrackCode = 0;
                        }

                        if (getCostCenterForEmployee)
                        {
                            model.CostCenter = apiModel.CostCenter;
                        }

                        // An employee without a track stops the whole save with a message naming
                        // that employee code; employees earlier in the list have already been
                        // sent, and the hub is not started.
                        if (model.TrackCode == 0)
                        {
                            return Json(new { status = false, message = string.Format(WFCommonRes.MsgEmployeeDontHavetrack, employeeCode) });
                        }
                    }

                    // Bonus month and year are always derived from the request date, for example a
                    // date in month 3 gives BonusMonth 3; month 1–12 fits a byte and the year fits
                    // a short.
                    model.BonusesRequestNavigations.BonusMonth = (byte)model.RequestDate.Value.Month;
                    model.BonusesRequestNavigations.BonusYear = (short)model.RequestDate.Value.Year;

                    // A present MasterRequestCode means edit, otherwise add; both record the API's
                    // success flag and message.
                    if (model.MasterRequestCode != null)
                    {
                        response = await _apiWFService.EditBonusRequest(model, model.MasterRequestCode);
                        status = response.IsSucceded;
                        message = response.Message;
                    }
                    else
                    {
                        response = await _apiWFService.AddBonusRequest(model);
                        status = response.IsSucceded;
                        message = response.Message;
                    }

                    // The first failed employee ends the loop, so later employees in the list are
                    // not sent and the failure message reflects that employee.
                    if (!status)
                    {
                        break;
                    }
                }


                if (!status)
                {
                    // The API's own message is shown when it has one, otherwise the general error
                    // text.
                    return Json(new { status, message = !string.IsNullOrEmpty(response.Message) ? message : ValidationMessageRes.GeneralError });
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save  Bonus Request Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }

            #endregion save BonusRequest

            // Reached only when every employee saved, so the workflow hub is started once for the
            // whole batch.
            StartWorkFlowHub(RequestTypeEnum);

            // On success the API message wins when present, otherwise the standard save-with-email
            // text is returned.
            return Json(new { status, message = !string.IsNullOrEmpty(response.Message) ? message : ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { WFSecurityPrivilegeIDs.BonusAdd, WFSecurityPrivilegeIDs.BonusDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;
            try
            {
                // Success or failure of the API call picks the delete message; an exception falls
                // through to the general error below.
                var response = await _apiWFService.RemoveBonusRequest(id);
                status = response.IsSucceded;
                message = status ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Bonus Request Error");
            }

            // Unlike Cancel, the hub is started after every delete attempt, including failed ones.
            StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { WFSecurityPrivilegeIDs.BonusReject })]
        public async Task<ActionResult> Cancel(int id)
        {
            // If the API reports failure without throwing, status stays false and the message
            // stays empty.
            bool status = false;
            string message = string.Empty;

            var clientTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                var model = new ApiMasterRequestsModel();
                // The factory fills the cancel model with the request id, the current user and the
                // client time in both Gregorian and Hijri form.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode,
                    clientTime, DateUtilities.ConvertDateToHijri(clientTime));

                var response = await _apiWFService.CancelRequest(model);

                if (response.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Cancel Bonus Request Error");
            }

            // The hub is started only after a successful cancel.
            if (status)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }

            return Json(new { status, message });
        }

        public async Task<ActionResult> BonusRequestSignatures(int id)
        {
            var result = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            // Ajax callers get a partial view for embedding; direct navigation gets the full view
            // with the same data.
            if (Request.IsAjaxRequest())
            {
                return PartialView(result);
            }

            return View(result);
        }

        [Audit()]
        public async Task<ActionResult> Details(int id)
        {
            var result = (await _apiWFService.GetBonusRequestDetails(id)).Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(result);
            }

            return View(result);
        }

        /// <summary>
        /// GET is allowed on this JSON lookup, so it can be fetched directly by a client-side data
        /// source.
        /// </summary>
        public async Task<JsonResult> GetBonusTypes()
        {
            var bonusTypes = (await _apiWFService.GetBonusTypes()).Response;

            return Json(bonusTypes, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetBonusTypeByCode(int bonusTypeCode)
        {
            var bonusType = (await _apiWFService.GetBonusTypeByCode(bonusTypeCode)).Response;

            return Json(bonusType, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { WFSecurityPrivilegeIDs.BonusAdd })]
        public async Task<ActionResult> AddBonusCalculatedFromAppraisal(BonusCalculatedFromAppraisalModel bonusCalculatedFromAppraisalModel)
        {
            // Every request created below uses this one track code from the posted model, not a
            // per-employee lookup.
            var trackCode = bonusCalculatedFromAppraisalModel.TrackCode;
            var listBonusCalcFromAppraisal = bonusCalculatedFromAppraisalModel.ListCalcAnnualWorkIncentive;
            var anyException = false;
            try
            {
                // The appraisal bonus type is fetched once and its Response value is reused for
                // every row.
                var bonusTypeCode = await _apiWFService.GetBonusTypesRelatedToAppraisal();
                var clientTime = GetClientDateTime(DateTime.UtcNow);
                var dateToHijri = DateUtilities.ConvertDateToHijri(clientTime);

                // One new bonus request is built and added per appraisal row, each with the row's
                // employee and new incentive value as the amount; a null list throws here and is
                // treated like any other exception.
                foreach (var item in listBonusCalcFromAppraisal)
                {
                    var model = new ApiMasterRequestsModel
                    {
                        MainType = 0,
                        DepartmentApproval = 0,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientTime,
                        CreationDateHijri = dateToHijri,
                        RequestDate = clientTime.Date,
                        RequestDateHijri = dateToHijri,
                        RequestTypeCode = RequestTypeInt,
                        EmployeeCode = item.EmployeeCode,
                        TrackCode = trackCode,
                        BonusesRequestNavigations = new BonusRequestModel
                        {
                            BonusAmount = item.NewIncentiveValue,
                            BonusTypeCode = bonusTypeCode.Response,
                            IsFromAppraisal = true
                        }
                    };

                    // The flag is taken from the current user's privilege and sent with each
                    // request.
                    model.ProvideWorkflowAtAnyTime = CheckAuthorization(WFSecurityPrivilegeIDs.ASC_ProvideWFAtAnyTime);
                    // send submited data to API
                    var addBonusRequestSucceded = await SaveBonusRequest(model);
                    // A failed row is remembered but does not stop the loop, so the remaining rows
                    // are still sent.
                    if (!addBonusRequestSucceded)
                    {
                        anyException = true;
                    }
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Error in AddBonusCalculatedFromAppraisal");
                anyException = true;
            }
            // Status is always true; partial failure is signalled only by the choice of message.
            var message = anyException ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : ValidationMessageRes.SaveSuccess;
            return Json(new { status = true, message });
        }

        #endregion Actions

        #region Private Method

        /// <summary>
        /// Shared add-or-edit helper for single-model saves; it returns true only when the API
        /// reports success, and false on failure or on any logged exception.
        /// </summary>
        private async Task<bool> SaveBonusRequest(ApiMasterRequestsModel model)
        {
            try
            {
                var response = new WebApiResponse<MasterRequestPostResponseModel>();
                model.RequestTypeCode = RequestTypeInt;
                // The bonus record's master code mirrors the request's, becoming 0 for a new
                // request with no code yet.
                model.BonusesRequestNavigations.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();
                model.BonusesRequestNavigations.BonusMonth = (byte)model.RequestDate.Value.Month;
                model.BonusesRequestNavigations.BonusYear = (short)model.RequestDate.Value.Year;

                // Same rule as the public save: an existing MasterRequestCode routes to edit,
                // otherwise to add.
                if (model.MasterRequestCode != null)
                {
                    response = await _apiWFService.EditBonusRequest(model, model.MasterRequestCode);
                }
                else
                {
                    response = await _apiWFService.AddBonusRequest(model);
                }

                return response.IsSucceded ? true : false;
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Bonus Request Error");
            }
            return false;
        }

        #endregion Private Method
    }
}
