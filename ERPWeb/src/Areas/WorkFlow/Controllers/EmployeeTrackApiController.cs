/*
 * Serves the employee track screens of the WorkFlow area: the search grid, JSON lookups that
 * request forms call to get an employee's track and related data, saving and deleting track
 * assignments, bulk saving by organisational unit, and partial views listing request types. Apart
 * from Index, every action forwards its inputs to one of the two injected API services and
 * reshapes the returned Response into JSON or ViewBag data. Search criteria are shared across
 * requests through TempData: EmployeeTrack_Read stores them when the read comes from the search
 * button, and Index peeks them to refill the form. The save actions collapse per-row boolean
 * results from the service into one success flag and message.
 */
using AutoMapper;
using ERPWeb.Areas.WFAcademic;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATOWeb.Helper;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.Base.Resources;
using BLL.Base;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.Enums;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Members such as CurrentUser, CurrentLanguage, CurrentCountry, TempData, GetModelError and
    /// the paging conversions are inherited from the base controller chain.
    /// </summary>
    public class EmployeeTrackApiController : BaseController
    {
        #region Services
        /// <summary>
        /// Used only by the three academic lookups: GetAcademicTrackType,
        /// GetSubContractGroupForEmployee and GetAssignmentForEmployee.
        /// </summary>
        private readonly IApiWFAcademicService _apiWFAcademicService;
        /// <summary>
        /// Backs every other action except Index, which makes no service call.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        #endregion

        #region Constructors
        /// <summary>
        /// Both services arrive through constructor injection and are stored without checks, so a
        /// null service would only fail when an action first uses it.
        /// </summary>
        public EmployeeTrackApiController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWfService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWfService = apiWfService;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Peek reads the entry without marking it for removal, so the saved criteria outlive the
        /// request that reads them. When nothing is stored the getter returns a new empty model, so
        /// callers never see null. The cast expects the key to hold a SerchEmpTrackModel and would
        /// throw on any other type.
        /// </summary>
        private SerchEmpTrackModel SavedSearchCriteria
        {
            get => (SerchEmpTrackModel)TempData.Peek("SavedSearchCriteria") ?? new SerchEmpTrackModel();
            set => TempData["SavedSearchCriteria"] = value;
        }
        #endregion

        #region Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.Employee_Track })]
        [Audit]
        public ActionResult Index()
        {
            ViewBag.CurrentCountry = CurrentCountry;
            // The getter never returns null, so the view needs this separate flag to tell restored
            // criteria from a blank default model.
            ViewBag.IsSavedSearchCriteriaExisting = TempData.Peek("SavedSearchCriteria") != null;
            return View(SavedSearchCriteria);
        }

        /// <summary>
        /// search
        /// </summary>
        /// <param name="request"></param>
        /// <param name="employeeSearch"></param>
        /// <returns></returns>
        public async Task<ActionResult> EmployeeTrack_Read([DataSourceRequest] DataSourceRequest request, SerchEmpTrackModel employeeSearch)
        {
            // Add Section Used for provide the current logged user info for the service 
            employeeSearch.CurrentEmpSectionCode = CurrentUser.UserSections;
            employeeSearch.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            employeeSearch.CurrentEmpUserEmployees = CurrentUser.UserEmployees;
            employeeSearch.CurrentUserEmployeesFullOption = CurrentUser.UserEmployeesFullOption;
            employeeSearch.LocationCode = CurrentUser.LocationCode;

            // This runs before the criteria are saved, so the stored object also carries the
            // grid's current page, sort and filter state, together with the current-user fields
            // set above.
            employeeSearch.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Only a read started by the search button overwrites the saved criteria. Paging or
            // sorting reads still query the service but leave the stored search untouched.
            if (employeeSearch.IsFromSearchButton)
            { 
                SavedSearchCriteria = employeeSearch;               
            }
            // Response is used without checking IsSucceded. The paging result is converted back
            // into a Kendo DataSourceResult, and AllowGet lets the grid read it over GET.
            var wfEmpTrackGetCustomLst = (await _apiWfService.GetEmployeeTrack_Read(employeeSearch)).Response;
            return Json(ConvertPagingResultToDataSourceResult(wfEmpTrackGetCustomLst), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GetTrackByRequestType
        /// </summary>
        /// <param name="requestTypeId"></param>
        /// <returns></returns>
        public async Task<JsonResult> GetTrackByRequestType(int requestTypeId)
        {
            // Straight passthrough; the service's list is serialised as returned.
            var list = (await _apiWfService.GetTrackByRequestType(requestTypeId)).Response;
            return Json(list,JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Used By Single And Multi Request Type In Add Request Type
        /// </summary>
        public async Task<JsonResult> GetEmployeeTrack(int employeeId, int requestTypeId)
        {
            // A null Response is tolerated: every later read uses null-conditional access, so the
            // client then gets nulls for names and ids and false for both flags.
            var empTrackDetails = (await _apiWfService.GetEmployeeTrack(employeeId, requestTypeId, false)).Response;
            int? emptrackId = empTrackDetails?.TrackId;
            // An Arabic interface gets TrackName; every other language gets TrackNameEn.
            string emptrackName = CurrentLanguage == global::Models.Base.Languages.Arabic ? empTrackDetails?.TrackName : empTrackDetails?.TrackNameEn;
            string positionName = empTrackDetails?.PositionName;
            bool isOverloadBudget = empTrackDetails?.IsOverloadBudget ?? false;
            bool hrstatus = empTrackDetails?.Hrstatus ?? false;
            int? hrStatusCode = empTrackDetails?.HrstatusCode;
            // With no details or no contract date, GetValueOrDefault yields the DateTime default
            // value, so the client receives that value formatted rather than an empty string. The
            // format is two-digit day, two-digit month and four-digit year, separated by dashes.
            string contractEndDate = (empTrackDetails?.ContractEndDate).GetValueOrDefault().ToString("dd-MM-yyyy");

            // The key here is TrackID with a capital D, while several sibling actions use TrackId.
            // Client scripts must match the casing of the endpoint they call.
            return Json(new { TrackName = emptrackName, TrackID = emptrackId, PositionName = positionName, IsOverloadBudget = isOverloadBudget, Hrstatus =hrstatus, HrstatusCode =hrStatusCode, ContractEndDate = contractEndDate }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        ///  Used To Check Employee Budget IF evaluation end date &lt; RequestEffectiveDate In Add Request Type
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <param name="requestType"></param> 
        /// <param name="isOverloadBudget"></param> 
        /// <returns></returns>
        public async Task<JsonResult> GetEmpTrackOverLoadBudget(int employeeCode, int requestType, bool isOverloadBudget)
        {
            // The result is checked through IsSucceded here, unlike most actions in this
            // controller.
            var IsSuccededResult = await _apiWfService.GetEmpTrackOverLoadBudget(employeeCode, requestType, isOverloadBudget);
            // On failure an empty EmployeeTrackModel stands in, so the JSON carries that model's
            // default property values instead of throwing.
            var result = IsSuccededResult.IsSucceded ? IsSuccededResult.Response : new EmployeeTrackModel();

            return Json(new { TrackId = result.TrackId, TrackName = result.TrackName, IsOverloadBudget = result.IsOverloadBudget }, JsonRequestBehavior.AllowGet);
        }

        //GetEmployeeTrackAndCostCenter
        public async Task<JsonResult> GetEmployeeTrackAndCostCenter(int employeeId, int requestTypeId)
        {
            // Follows GetEmployeeTrack's null-tolerant pattern and language switch, but adds the
            // cost center name, uses the key TrackId and omits the HR status and contract fields.
            var empTrackDetails = (await _apiWfService.GetEmployeeTrackAndCostCenter(employeeId, requestTypeId)).Response;
            int? emptrackId = empTrackDetails?.TrackId;
            string emptrackName = CurrentLanguage == global::Models.Base.Languages.Arabic ? empTrackDetails?.TrackName : empTrackDetails?.TrackNameEn;
            string positionName = empTrackDetails?.PositionName;
            bool isOverloadBudget = empTrackDetails?.IsOverloadBudget ?? false;
            string costCenterName = empTrackDetails?.CostCenterName;
            return Json(new { TrackName = emptrackName, TrackId = emptrackId, PositionName = positionName, IsOverloadBudget = isOverloadBudget, CostCenterName = costCenterName }, JsonRequestBehavior.AllowGet);
        }

        //GetEmployeeTrackWithCostCenterAndLevel
        public async Task<JsonResult> GetEmployeeTrackWithCostCenterAndLevel(int employeeId, int requestTypeId)
        {
            // Response is dereferenced directly for each property, so a null Response throws here
            // instead of producing empty JSON.
            var empTrackDetails = (await _apiWfService.GetEmployeeTrackWithCostCenterAndLevel(employeeId, requestTypeId)).Response;
            return Json(
                new
                {
                    LocationName = empTrackDetails.LocationName,
                    TrackName = empTrackDetails.TrackName,
                    TrackId = empTrackDetails.TrackId,
                    PositionName = empTrackDetails.PositionName,
                    IsOverloadBudget = empTrackDetails.IsOverloadBudget,
                    CostCenterName = empTrackDetails.CostCenterName,
                    LevelName = empTrackDetails.LevelName,
                    DivisionName = empTrackDetails.DivisionName,
                    DepartmentName = empTrackDetails.DepartmentName,
                    SectionName = empTrackDetails.SectionName,
                    SubContractGroupName = empTrackDetails.SectionName,
                    GeneralTypeName = empTrackDetails.GeneralTypeName,
                    GeneralTypeCode = empTrackDetails.GeneralTypeCode,
                    LevelCode = empTrackDetails.LevelCode,
                    DivisionCode = empTrackDetails.DivisionCode,
                    DepartmentCode = empTrackDetails.DepartmentCode,
                    SectionCode = empTrackDetails.SectionCode,
                    PositionCode = empTrackDetails.PositionCode,
                    CostCenter = empTrackDetails.CostCenter,
                    HiringDate = empTrackDetails.HiringDate,
                    HiringDateHijri = empTrackDetails.HiringDateHijri,
                    LocationCode = empTrackDetails.LocationCode,
                    CurrencyCode = empTrackDetails.CurrencyCode
                }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Used By Monthly Effects Request Type In Add Request Type
        /// </summary>
        public async Task<JsonResult> GetEmpTrackAndCostCenterForMonthlyEffectsReq(int employeeId, int requestTypeId, int? monthlyEffectTypeCode)
        {
            // A missing monthlyEffectTypeCode is sent as 0. EmployeeTrackDto may be null and is
            // read with null-conditional access, but EmployeeInfo is read directly, so it must be
            // present. The track name is not switched by language here.
            var empTrackDetails = (await _apiWfService.GetOtherEmployeeTrackFromOtherEmp(employeeId, requestTypeId, monthlyEffectTypeCode.GetValueOrDefault(), false)).Response;
            var emptrackDetails = empTrackDetails.EmployeeTrackDto;
            int? emptrackId = emptrackDetails?.TrackId;
            string emptrackName = emptrackDetails?.TrackName;
            string positionName = empTrackDetails.EmployeeInfo.PositionName;
            bool isOverloadBudget = emptrackDetails?.IsOverloadBudget ?? false;
            string costCenterName = empTrackDetails.EmployeeInfo.CostCenter;
            return Json(new { TrackName = emptrackName, TrackID = emptrackId, PositionName = positionName, IsOverloadBudget = isOverloadBudget, CostCenterName = costCenterName }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GetEmpTrackMonthlyEffectsReq Used By Monthly Effects Request Type In Add Request Type
        /// </summary>
        /// <param name="employeeId"></param>
        /// <param name="requestTypeId"></param>
        /// <param name="monthlyEffectTypeCode"></param>
        /// <returns></returns>
        public async Task<JsonResult> GetEmpTrackMonthlyEffectsReq(int employeeId, int requestTypeId, int? monthlyEffectTypeCode)
        {
            // Same body and JSON shape as GetEmpTrackAndCostCenterForMonthlyEffectsReq, so both
            // endpoints return identical results for the same inputs.
            var empTrackDetails = (await _apiWfService.GetOtherEmployeeTrackFromOtherEmp(employeeId, requestTypeId, monthlyEffectTypeCode.GetValueOrDefault(), false)).Response;
            var emptrackDetails = empTrackDetails.EmployeeTrackDto;
            int? emptrackId = emptrackDetails?.TrackId;
            string emptrackName = emptrackDetails?.TrackName;
            string positionName = empTrackDetails.EmployeeInfo.PositionName;
            bool isOverloadBudget = emptrackDetails?.IsOverloadBudget ?? false;
            string costCenterName = empTrackDetails.EmployeeInfo.CostCenter;
            return Json(new { TrackName = emptrackName, TrackID = emptrackId, PositionName = positionName, IsOverloadBudget = isOverloadBudget, CostCenterName = costCenterName }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Used For Check If Employee Track Assigned With Request Type Or Not In Permission Request Type
        /// </summary>
        public async Task<JsonResult> GetPermissionRequestTrackByType(int requestTypeId, byte? timePermissionCode)
        {
            // The nullable timePermissionCode is passed through unchanged. IsExist tells the
            // client whether a track is assigned for this request type. Response is dereferenced
            // without a null check.
            var wfEmpTrackGetCustom = (await _apiWfService.GetPermissionRequestTrackByType(requestTypeId, timePermissionCode)).Response;
            return Json(new { TrackName = wfEmpTrackGetCustom.TrackName, TrackId = wfEmpTrackGetCustom.TrackId, IsOverloadBudget = wfEmpTrackGetCustom.IsOverloadBudget, IsExist = wfEmpTrackGetCustom.IsExist }
            , JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        /// <summary>
        /// Get Save View in Edit and Clone Mode
        /// <param name="id"></param>
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.Employee_Track_AddNew, (int)SecurityPrivilegeId.Employee_Track_Edit })]
        public async Task<ActionResult> Save(int? id)
        {
            // id is forwarded as given, including null. One service call supplies both the model
            // for the form and the lookup data placed in ViewBag.
            var tem = (await _apiWfService.GetForSaveWfEmployeeTrack(id)).Response;
            ViewBag.SectionCode = tem.SectionCode;
            ViewBag.DepartmentCode = tem.DepartmentCode;
            ViewBag.DivisionCode = tem.DivisionCode;
            ViewBag.EmployeeName = tem.EmployeeName;
            ViewBag.employeeTrackDetails = tem.EmployeeTrackDetails; //All Employees Have The Selected Track
            ViewBag.RequestTypesGroups = tem.RequestTypesGroups;
            var employeedetails = tem.EmployeeTrack;
            // AJAX callers get the partial view for embedding; other requests get the full page
            // with layout.
            if (Request.IsAjaxRequest())
                return PartialView(employeedetails);
            return View(employeedetails);
        }

        /// <summary>
        /// save 
        /// <param name="employeeTracks"></param>
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.Employee_Track_Save })]
        public async Task<ActionResult> Save(List<ApiEmployeeTrackModel> employeeTracks, bool isAdd, int employeeCode)
        {
            // Binding or validation errors are returned as JSON before any service call.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                List<bool> result = new List<bool>();
                bool isSuccess;
                string message;

                // The isAdd mode is copied onto each row, so the service receives it per row
                // rather than as a separate argument.
                employeeTracks.ForEach(p => { p.isAdd = isAdd; });
                var ressponse = await _apiWfService.AddWfEmployeeTrack(employeeTracks);
                result = ressponse.Response;
                isSuccess = ressponse.IsSucceded;
                message = ressponse.Message;

                // The per-row results decide the outcome, and any non-empty service message
                // replaces the default text. For example, [true, true] gives success with
                // SaveSuccess, [true, false] gives success with the partial-error message, and
                // [false, false] gives failure. An empty list counts as all true and reports
                // success. A null list fails both checks and reports failure. The service's
                // IsSucceded is always overwritten by this mapping.
                if (result?.All(p => p == true) == true)
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else if (result?.Any(p => p == true) == true)
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : message;
                }
                else
                {
                    isSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }

                return Json(new { success = isSuccess, message = message });
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the generic error JSON
                // below, so the client never sees exception details.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Employee Tracks Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.Employee_Track_Delete })]
        // delete
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var ressponse = await _apiWfService.RemoveWfEmployeeTrack(id);
                bool isSuccess = ressponse.IsSucceded;
                string message = ressponse.Message;

                // Both branches keep the service's success flag. They only choose the default
                // message, DeleteSuccess or DeleteFailed, when the service returned none.
                if (isSuccess == true)
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else if (isSuccess == false)
                {
                    isSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }
                return Json(new { success = isSuccess, message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Employee Track Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> CheckEmployeesHaveTrack(string divisionCode, string departmentCode, string sectionCode, List<int> requestTypes)
        {
            // The search limits employees to the chosen division, department and section, and
            // further to the current user's sections and employees. The requested request types
            // travel with it in one payload.
            var empSearch= new EmployeeSearch(true) { SrchDivisionCode = divisionCode, SrchDepartmentCode = departmentCode, SrchSectionCode = sectionCode, SectionCode = CurrentUser.UserSections, UserEmployees = CurrentUser.UserEmployees };
            var empSearchWithReqCodeLst = new EmpSearchWithReqCodeLst();
            empSearchWithReqCodeLst.EmpSearch = empSearch;
            empSearchWithReqCodeLst.RequestTypes = requestTypes;
            var result = (await _apiWfService.AreThereEmployeesAssignedToTracks(empSearchWithReqCodeLst)).Response;
            // Whatever the service reports is returned under ThereEmployees, so the client can
            // check before a section-wide save.
            return Json(new { ThereEmployees = result });
        }

        #endregion

        #region SaveBySection
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.Employee_Tracks_For_Sections })]
        public async Task<ActionResult> SaveBySection()
        {
            // Only the sub-contract groups are loaded here; the partial and full views follow the
            // same AJAX rule as Save.
            var RequestTypesGroup = (await _apiWfService.GetSubContractGroupsAll()).Response;
            ViewBag.RequestTypesGroups = RequestTypesGroup;
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.Employee_Tracks_For_Sections })]
        public async Task<ActionResult> SaveBySection(List<ApiEmployeeTrackModel> employeeTracks, int statusId, string divisionCode, string departmentCode, string sectionCode)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                List<bool> result = new List<bool>();
                bool isSuccess;
                string message;
                var empSearchAndemployeeTracksLst = new EmpSearchAndemployeeTracksLst();
                // Unlike CheckEmployeesHaveTrack, this search also restricts by the current user's
                // location code. The status, the track rows and the unit filter are sent as one
                // object.
                empSearchAndemployeeTracksLst.EmpSearch = new EmployeeSearch(true) { SrchDivisionCode = divisionCode, SrchDepartmentCode = departmentCode, SrchSectionCode = sectionCode, SectionCode = CurrentUser.UserSections, UserEmployees = CurrentUser.UserEmployees, LocationCode=CurrentUser.LocationCode };
                empSearchAndemployeeTracksLst.employeeTracks = employeeTracks;
                empSearchAndemployeeTracksLst.statusId = statusId;
                var ressponse = await _apiWfService.SaveEmpTrackBySection(empSearchAndemployeeTracksLst);
                result = ressponse.Response;
                isSuccess = ressponse.IsSucceded;
                message = ressponse.Message;

                // The per-row mapping matches Save, but result is not null-guarded here. A null
                // Response throws, is caught and logged, and ends in the GeneralError reply. An
                // empty list still counts as success.
                if (result.All(p => p == true))
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else if (result.Any(p => p == true))
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : message;
                }
                else
                {
                    isSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }

                return Json(new { success = isSuccess, message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Tracks By Section Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion
        public async Task<JsonResult> GetAcademicTrackType(int employeeId, int requestTypeId)
        {
            // An employee id of 0 short-circuits to an empty list without calling the service.
            if (employeeId == 0)
                return Json(new List<AcademicTrackTypeModel>(), JsonRequestBehavior.AllowGet);

            var IsSuccededResult = await _apiWFAcademicService.GetAcademicTrackType(employeeId, requestTypeId);
            return Json(IsSuccededResult.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetSubContractGroupForEmployee(int employeeId, int requestTypeId, DateTime requestDate)
        {

            // No guard on any input; requestDate is taken from model binding as sent.
            var IsSuccededResult = await _apiWFAcademicService.GetSubContractGroupForEmployee(employeeId, requestTypeId, requestDate);
            return Json(IsSuccededResult.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetAssignmentForEmployee(int employeeId, int? subContractGroupCode)
        {
            // Without a sub-contract group there is nothing to look up, so an empty list is
            // returned and the service is skipped.
            if(subContractGroupCode== null)
                return Json(new List<AssignmentModel>(), JsonRequestBehavior.AllowGet);

            var IsSuccededResult = await _apiWFAcademicService.GetAssignmentForEmployee(employeeId, subContractGroupCode.GetValueOrDefault());
            return Json(IsSuccededResult.Response, JsonRequestBehavior.AllowGet);
        }
        #region RequestTypes

        /// <summary>
        /// Get Save View in Edit or Clone Mode
        /// </summary>
        /// <param name="id"></param>
        /// <param name="requestTypeGroupCode"></param>
        /// <returns></returns>
        public async Task<ActionResult> RequestTypesDetails(int? id, int requestTypeGroupCode)
        {
            // id may be null and is passed through. The result's track details and active-track
            // list reach the _RequestTypes partial only through ViewBag; no model is passed.
            var wfTrackEmpWithEmpDataModel = (await _apiWfService.RequestTypesDetails(id, requestTypeGroupCode)).Response;
            ViewBag.employeeTrackDetails = wfTrackEmpWithEmpDataModel.EmployeeTrackDetails; //All Employees Have The Selected Track
            ViewBag.ListActiveTrack = wfTrackEmpWithEmpDataModel.ListActiveTrack ;
            return PartialView("_RequestTypes");
        }
        #endregion

        #region RequestTypesForSections

        public async Task<ActionResult> RequestTypesForSectionsDetails(int requestTypeGroupCode)
        {
            // Section-wide variant with no id; it fills the same two ViewBag entries for the
            // _RequestTypesForSections partial.
            var wfTrackEmpWithEmpDataModel = (await _apiWfService.RequestTypesForSectionsDetails(requestTypeGroupCode)).Response;
            ViewBag.employeeTrackDetails = wfTrackEmpWithEmpDataModel.EmployeeTrackDetails; //All Employees Have The Selected Track
            ViewBag.ListActiveTrack = wfTrackEmpWithEmpDataModel.ListActiveTrack;
            return PartialView("_RequestTypesForSections");
        }
        #endregion
    }
}
