/*
 * Handles the web side of new-employee workflow requests: a Kendo grid of requests, an add/edit
 * form, save, delete and cancel, a details view, a staff-replacement partial and employment-status
 * changes with their history. Most data goes through IApiWorkFlowService, whose integration header
 * the constructor sets for this request type. Employee lists, contract dates and resignation
 * reasons are read straight from EmployeeRepository and LookupRepository. The config flag
 * "Rec_WorkByCentralRecruitment" decides whether replacement employees come from branch data
 * returned by the service or from the employee repository. The branch list is also cached in
 * TempData by the Save GET and by GetClintStaffReplacement, and
 * GetBranchEmployeesContractExpireDate later reads that cache, so it depends on one of those
 * having run first.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using Models.WorkFlow.Resources;
using Models.ERP;
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewEmployeesRequestController : WorkFlowBaseController
    {
        #region Object Defintion
        /// <summary>
        /// The enum form is passed to StartWorkFlowHub, while the int form below goes to the
        /// service calls and the integration header.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.NewEmployeesRequest;
        const int RequestTypeInt = (int)RequestType.NewEmployeesRequest;
        private readonly IApiWorkFlowService _appWfService;
        /// <summary>
        /// Peek reads the TempData entry without marking it for removal, so repeated contract-date
        /// lookups still find the list. When the entry is missing, the getter returns an empty
        /// list, so lookups return null instead of throwing.
        /// </summary>
        List<BranchEmployeesModel> employeesDropDownTempData
        {
            get { return (List<BranchEmployeesModel>)(TempData.Peek("employeesDropDownTempData") ?? new List<BranchEmployeesModel>()); }
            set { TempData["employeesDropDownTempData"] = value; }
        }
        #endregion

        #region Constructors

        public NewEmployeesRequestController(IApiWorkFlowService appWfService)
        {
            _appWfService = appWfService;
            // Sets the header data on the service's integration manager before any action in this
            // controller runs, building it from this request type's code.
            _appWfService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Index
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3229 })]
        public async Task<ActionResult> Index()
        {
            // Reads the report setting for this request type and hands it to the view in ViewBag;
            // the response payload is cast straight to int.
            var response = await _appWfService.GetRequestTypePrint(RequestTypeInt);
            if (response == null) return View(ApiResponseFailure);
            var RequestTypeRepoPrint = (int)response.Response;
            ViewBag.RequestTypeRepoPrint = RequestTypeRepoPrint;

            return View();
        }
        #endregion

        #region Grid Read

        public async Task<ActionResult> NewEmployeesRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and employee filters are always taken from the signed-in user, overwriting
            // any values the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchEmployeeId = CurrentUser.EmployeeCode;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var pagingResult = (await _appWfService.GetSearchNewEmployeesRequest(searchModel)).Response;
            // A missing result becomes an empty PagingResult, so the grid gets no rows instead of
            // an error.
            if (pagingResult == null)
                pagingResult = new PagingResult<NewEmployeesRequestGridModel>();
            return Json(ToDataSourceResultPaging(pagingResult, request), JsonRequestBehavior.AllowGet);
        }

        public DataSourceResult ToDataSourceResultPaging(PagingResult<NewEmployeesRequestGridModel> pagingResult, DataSourceRequest request)
        {
            // Null items give an empty DataSourceResult with no rows and no total.
            if (pagingResult.Items == null) return new DataSourceResult();
            var result = pagingResult.Items.ToList();
            // The service has already returned only the requested page, so Kendo is told it is on
            // page 1. For example, on page 3 with page size 10 the 10 returned rows would
            // otherwise be skipped as rows 0–19, leaving the grid empty. The total is then
            // replaced with the server's full count so the pager still shows every page.
            request.Page = 1;
            var dsRes = result.ToDataSourceResult(request);
            dsRes.Total = pagingResult.Count;
            return dsRes;
        }
        #endregion

        #region Action Methods

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3230, 3233 })]
        public async Task<ActionResult> Save(string strId)
        {
            // The id arrives encrypted in the URL. A decrypted value of 0 means a new request; any
            // other value loads an existing one.
            int Id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            bool workByCentralRecruitment = Convert.ToBoolean(CommonHelper.GetConfigParameter("Rec_WorkByCentralRecruitment").ConfigValue);
            NewEmployeesRequestModel model = null;
            if (Id != 0)
            {
                var response = await _appWfService.GetNewEmployeesRequest(Id);
                model = response.Response;
                // Budget salary is not on the request itself, so it is copied from the linked
                // position.
                model.BudgetSalary = response.Response.PositionCodeNavigation.BudgetSalary;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                // The request is locked when it has any approval, its MainType is not 0, or it was
                // created by someone else. The POST Save checks the same three conditions again on
                // the server.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }
                // Contract expiry dates are filled per replaced employee only outside central
                // recruitment. In central mode ViewBag.StaffReplacement is overwritten further
                // down with the branch data.
                if (!workByCentralRecruitment && response.Response.StaffReplacementNavigation.Count > 0)
                {
                    foreach (var item in response.Response.StaffReplacementNavigation)
                    {
                        item.ContractExpireDate = empRepository.GetEmployeesContractExpireDate(item.EmployeeCode);
                    }
                }
                ViewBag.StaffReplacement = response.Response.StaffReplacementNavigation;
            }
            else
            {
                // New requests start at one required employee, with MainType and both approval
                // fields at 0, and are stamped with the current user and the client-local date in
                // both calendars.
                model = new NewEmployeesRequestModel();
                model.RequiredNumber = 1;
                model.MainType = 0;
                model.DepartmentApproval = 0;
                model.HRApproval = 0;

                model.CreatedBy = CurrentUser.UserCode;
                model.RequestDate = clientDateTime;
                model.RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);

                // The workflow track is looked up only when the user is linked to an employee
                // record. Its name is chosen by the current UI language, and a missing TrackId
                // becomes 0.
                if (CurrentUser.EmployeeCode != null)
                {
                    var wfTrack = (await _appWfService.GetEmployeeTrack(CurrentUser.EmployeeCode ?? 0, RequestTypeInt, false)).Response;
                    if (wfTrack != null)
                    {
                        model.TrackName = CurrentLanguage == Languages.Arabic ? wfTrack.TrackName : wfTrack.TrackNameEn;
                        model.TrackCode = wfTrack.TrackId.GetValueOrDefault();
                    }
                }
                ViewBag.StaffReplacement = new List<StaffReplacementModel>();
            }
            // Limits the candidate employees to the sections, employees and locations the current
            // user is allowed to see.
            EmployeeSearch empSearchModel = new EmployeeSearch(true)
            {
                SectionCode = CurrentUser.UserSections,
                UserEmployees = CurrentUser.UserEmployees,
                LocationCode = CurrentUser.LocationCode,
                SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList(),
            };

            if (workByCentralRecruitment)
            {
                // An existing request loads its branch's employees and replacements and caches the
                // employee list for GetBranchEmployeesContractExpireDate. A new request starts
                // with an empty list until a branch is chosen and GetClintStaffReplacement fills
                // it.
                if (Id != 0)
                {
                    BranchStaffReplacementDataSearchModel searchDataModel = new BranchStaffReplacementDataSearchModel
                    {
                        BranchId = model.BranchId.GetValueOrDefault(),
                        NewEmployeesRequestCode = Id
                    };
                    var buttonStaffReplacement = (await _appWfService.GetBranchStaffReplacementData(searchDataModel)).Response;
                    if (buttonStaffReplacement == null)
                        buttonStaffReplacement = new BranchStaffReplacementDataModel();
                    ViewBag.StaffReplacement = buttonStaffReplacement.StaffReplacement;

                    if (buttonStaffReplacement.BranchEmployees == null)
                        buttonStaffReplacement.BranchEmployees = new List<BranchEmployeesModel>();
                    ViewBag.Employees = buttonStaffReplacement.BranchEmployees;
                    employeesDropDownTempData = buttonStaffReplacement.BranchEmployees;

                }
                else
                {
                    ViewBag.Employees = new List<EmployeeModel>();
                }
            }
            else
            {
                // When this flag is true, only the list from GetEmployees is offered, with the
                // current user's own employee excluded. Otherwise GetAll is used with the same
                // search model.
                if (System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WFNewEmployeesRequestStaffReplacementsIsActiveOnly").ConfigValue))
                {
                    ViewBag.Employees = empRepository.GetEmployees(empSearchModel, CurrentCountry).Where(p => p.EmployeeCode != CurrentUser.EmployeeCode);
                }
                else
                {
                    ViewBag.Employees = empRepository.GetAll(empSearchModel);
                }
            }

            LookupRepository lookupRepo = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.ResignationReasons = lookupRepo.GetResignationReasons();
            // AJAX calls get the form as a partial view for embedding; other calls get the full
            // page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3233 })]
        [HttpPost]
        public async Task<ActionResult> Save(NewEmployeesRequestModel model)
        {
            String strMessage = "";
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errorMessage = GetModelError() });
            }
            // The lock is checked again on the server, so an edit posted for a request that
            // already has an approval, is not MainType 0, or belongs to another creator is
            // rejected.
            if (model.NewEmployeesRequestCode.HasValue)
            {
                var exitModel = (await _appWfService.GetNewEmployeesRequestDetails(model.NewEmployeesRequestCode.Value)).Response;
                if (exitModel.HaveAnyApproval || exitModel.MainType != 0 || exitModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, errorMessage = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            if (model.StaffReplacements != null)
            {
                // True when at least one replacement has no separation date, and a single missing
                // date rejects the whole save.
                bool IsValidSeparationDate = model.StaffReplacements.Any(p => p.SeparationDate == null);
                if (IsValidSeparationDate == true)
                {
                    return Json(new { success = false, errorMessage = NewEmployeesRequestRes.SeparationDateRequired });
                }
            }
            strMessage = "";
            WebApiResponse<int> response;
            // Having a request code decides between editing and adding.
            if (model.NewEmployeesRequestCode.HasValue)
            {
                response = await _appWfService.EditNewEmployeesRequest(model, model.NewEmployeesRequestCode);
            }
            else
            {
                response = await _appWfService.AddNewEmployeesRequest(model);
            }
            // On failure the service's own message is returned to the client.
            if (!response.IsSucceded)
            {
                return Json(new { success = false, errorMessage = response.Message });
            }
            // The workflow hub is started only after a successful add or edit.
            StartWorkFlowHub(RequestTypeEnum);
            strMessage = ValidationMessageRes.SaveSuccessWithSendingEmail;
            return Json(new { success = response.IsSucceded, errorMessage = strMessage });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3232 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool blnSuccess = false;
            string strMessage = "";
            // A service failure passes its message through. An exception is logged and replaced
            // with the general error text, so the client always gets a JSON answer.
            try
            {
                var resltApi = await _appWfService.RemoveNewEmployeesRequest(id);
                if (resltApi.IsSucceded == true)
                {
                    blnSuccess = true;
                    strMessage = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    blnSuccess = false;
                    strMessage = resltApi.Message;
                }

            }
            catch (Exception ex)
            {
                blnSuccess = false;
                strMessage = ValidationMessageRes.GeneralError;
                ex.ToString().WriteLog(LogInterface.LogCategory.ERPWeb, "Delete New Employees Request Error", false);
            }
            // The hub is started only when deletion succeeded.
            if (blnSuccess == true)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { success = blnSuccess, errorMessage = strMessage });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3234 })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool blnSuccess = false;
            string strMessage = string.Empty;
            // Follows the same pattern as Delete: the service message is passed through on
            // failure, and exceptions are logged and turned into the general error.
            try
            {
                var resltApi = await _appWfService.CancelNewEmployeesRequest(id);
                if (resltApi.IsSucceded == true)
                {
                    blnSuccess = true;
                    strMessage = NewEmployeesRequestRes.CancelNewEmployeesSuccess;
                }
                else
                {
                    blnSuccess = false;
                    strMessage = resltApi.Message;
                }
            }
            catch (Exception ex)
            {
                blnSuccess = false;
                strMessage = ValidationMessageRes.GeneralError;
                ex.ToString().WriteLog(LogInterface.LogCategory.ERPWeb, "Cancel New Employees Request Error", false);
            }
            if (blnSuccess == true)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { success = blnSuccess, errorMessage = strMessage });
        }
        #endregion

        #region
        public async Task<ActionResult> Details(string strId)
        {
            // Details decrypts the id the same way as Save. It fills contract expiry dates for
            // every replaced employee, with no check of the central-recruitment flag.
            int Id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var response = await _appWfService.GetNewEmployeesRequestDetails(Id);
            var Model = response.Response;

            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            if (Model.StaffReplacementNavigation.Count > 0)
            {
                foreach (var item in Model.StaffReplacementNavigation)
                {
                    item.ContractExpireDate = empRepository.GetEmployeesContractExpireDate(item.EmployeeCode);
                }
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(Model);
            }
            else
            {
                return View(Model);
            }
        }

        public JsonResult GetEmployeesContractExpireDate(int employeeCode)
        {
            // Reads the date straight from the employee repository rather than from the TempData
            // cache.
            string expireDate = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesContractExpireDate(employeeCode);

            return Json(expireDate, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetBranchEmployeesContractExpireDate(int employeeCode)
        {
            // Looks the employee up in the cached branch list. If the cache is empty or the
            // employee is not in it, the JSON value is null.
            string expireDate = employeesDropDownTempData.Where(p => p.EmployeeCode == employeeCode).Select(p => p.ContractEndDate).FirstOrDefault();
            return Json(expireDate, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetClintStaffReplacement(int? branchId, int? id)
        {
            // Without a branch the partial is rendered with empty employee, replacement and reason
            // lists.
            if (branchId == null)
            {
                ViewBag.Employees = new List<BranchEmployeesModel>();
                ViewBag.StaffReplacement = new List<StaffReplacementModel>();
                ViewBag.ResignationReasons = new List<ResignationReasonModel>();
                return PartialView("_StaffReplacement");
            }
            else
            {
                // A null request id becomes 0, which asks for branch data for a request that does
                // not exist yet.
                BranchStaffReplacementDataSearchModel searchDataModel = new BranchStaffReplacementDataSearchModel
                {
                    BranchId = branchId.GetValueOrDefault(),
                    NewEmployeesRequestCode = id.GetValueOrDefault()
                };
                var buttonStaffReplacement = (await _appWfService.GetBranchStaffReplacementData(searchDataModel)).Response;
                if (buttonStaffReplacement == null)
                    buttonStaffReplacement = new BranchStaffReplacementDataModel();

                // The cache is cleared first and then set to the branch list below, so data from a
                // previously chosen branch does not remain.
                employeesDropDownTempData = new List<BranchEmployeesModel>();
                ViewBag.StaffReplacement = buttonStaffReplacement.StaffReplacement;

                if (buttonStaffReplacement.BranchEmployees == null)
                    buttonStaffReplacement.BranchEmployees = new List<BranchEmployeesModel>();
                ViewBag.Employees = buttonStaffReplacement.BranchEmployees;
                employeesDropDownTempData = buttonStaffReplacement.BranchEmployees;

                LookupRepository lookupRepo = new LookupRepository(ConnectionString, CurrentLanguage);
                ViewBag.ResignationReasons = lookupRepo.GetResignationReasons();

                return PartialView("_StaffReplacement");
            }
        }

        public async Task<ActionResult> ChangeEmployemntStatus(int? requestId, int? currentStatus)
        {
            // With no request id the model carries code 0. The default model is replaced by the
            // service result only when both the id and the current status are given.
            NewEmployeesRequestStatusModel model = new NewEmployeesRequestStatusModel();
            model.NewEmployeesRequestCode = requestId.GetValueOrDefault();
            if (requestId != null && currentStatus != null)
            {
                model = (await _appWfService.GetNewEmployeesRequestStatus(requestId.Value, currentStatus.Value)).Response;
            }
            return PartialView(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3229 })]
        public async Task<ActionResult> ChangeEmployemntStatus(NewEmployeesRequestStatusModel model)
        {
            // The comment typed in the form is sent as the request comment.
            model.Comment = model.NewComment;
            var response = await _appWfService.ChangeEmployemntStatus(model);
            // On failure a generic error is returned instead of the service's message.
            if (response.IsSucceded)
                return Json(new { success = true, errorMessage = ValidationMessageRes.SaveSuccess });
            else
                return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> EmploymentStatusHistory(int requestId)
        {
            List<NewEmployeesRequestEmploymentStatusHistoryModel> model = new List<NewEmployeesRequestEmploymentStatusHistoryModel>();
            // The empty list is replaced by whatever the service returns, including null.
            model = (await _appWfService.EmploymentStatusHistory(requestId)).Response;
            return PartialView(model);
        }
        #endregion

    }
}
