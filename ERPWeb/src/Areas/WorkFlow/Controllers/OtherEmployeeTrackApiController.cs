/*
 * Handles the screens and AJAX calls for assigning workflow tracks to other employees, passing all
 * data work to the injected IApiWorkFlowService and shaping its responses into Kendo grid results,
 * views or JSON. The grid read adds the current user's sections, employee code and employee list
 * to the search before calling the service. The form GET loads the track list and one record's
 * details into ViewBag, while the save POST and Delete turn service outcomes into an
 * isSuccess/message pair with standard fallback texts. Lookup actions answer section checks and
 * single-employee track queries. Besides the service field set in the constructor, actions read
 * only the current user from the base controller.
 */
using BLL.Base;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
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
    public class OtherEmployeeTrackApiController : BaseController
    {
        #region Var
        /// <summary>
        /// Set once by the constructor; every action awaits a call on it and does no data access
        /// itself.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        #endregion Var
        #region Constructor
        public OtherEmployeeTrackApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }
        #endregion Constructor
        #region Actions
        #region Employee Track List Grid Operations
        /// <summary>
        /// لیست کارمندان با پیگیری کاری
        /// </summary>
        /// <returns></returns>
        [Audit(), DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3165 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// لیست کارمندان با پیگیری کاری
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<ActionResult> EmployeeTrack_Read([DataSourceRequest] DataSourceRequest request, SerchEmpTrackModel employeeSearch)
        {
            // A grid read can arrive with no search fields bound, so an empty model is made to let
            // the user-scope properties below always be assigned.
            if (employeeSearch == null)
            {
                employeeSearch = new SerchEmpTrackModel();
            }
            // These three scope values always come from the signed-in user, so any values the
            // client posts for them are overwritten.
            employeeSearch.CurrentEmpSectionCode = CurrentUser.UserSections;
            employeeSearch.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            employeeSearch.CurrentEmpUserEmployees = CurrentUser.UserEmployees;
            // Kendo's paging, sorting and filter request is turned into the service's paging
            // model, and the paged result is turned back into a DataSourceResult below.
            employeeSearch.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiWFService.GetOtherEmployeeTrackSearch(employeeSearch);

            var datasourceResult = ConvertPagingResultToDataSourceResult(result
                                        .Response);

            // AllowGet lets the grid read with a GET request as well as a POST.
            return Json(datasourceResult, JsonRequestBehavior.AllowGet);
        }
        #endregion Employee Track List Grid Operations

        #region Other Employee Action
        /// <summary>
        /// صفحه افرودن پیگیری برای سایر کارمندان
        /// </summary>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3166, 3167 })]
        public async Task<ActionResult> Save(int? id)
        {
            //Tracks
            var trackResult = await _apiWFService.GetTracks();
            // The full track list fills the track choices on the form.
            ViewBag.TrackLst = trackResult.Response;

            // A null id is passed to the service unchanged, and the record and all the detail
            // lists below come from this one response.
            var empTrackResult = await _apiWFService.GetForSaveOtherEmployeeTrack(id);
            ViewBag.SectionCode = empTrackResult.Response.SectionCode;
            ViewBag.OverloadNewHire = empTrackResult.Response.OverloadNewHire;
            ViewBag.OverloadPromotion = empTrackResult.Response.OverloadPromotion;
            ViewBag.OverTimeHoursTrack = empTrackResult.Response.OverTimeHoursTrack;
            ViewBag.FinalOverTimeHoursTrack = empTrackResult.Response.FinalOverTimeHoursTrack;
            ViewBag.employeeTrackDetails = empTrackResult.Response.EmployeeTrackDetails;
            ViewBag.generalRequestTrackList = empTrackResult.Response.GeneralRequestTrackList;
            ViewBag.residenceTrackList = empTrackResult.Response.ResidenceTrackList;
            ViewBag.fingerPrintTrackList = empTrackResult.Response.FingerPrintTrackList;
            ViewBag.financialPaymentTrackList = empTrackResult.Response.FinancialPaymentTrackList;
            ViewBag.permissionEmployeeTrackDetails = empTrackResult.Response.PermissionEmployeeTrackDetails;
            ViewBag.MonthlyEffectTrackDetails = empTrackResult.Response.MonthlyEffectTrackDetails;
            ViewBag.TimeSheetTrackDetails = empTrackResult.Response.TimeSheetTrackDetails;
            ViewBag.EmployeeName = empTrackResult.Response.EmployeeName;
            ViewBag.IntroductionLetterDetails = empTrackResult.Response.IntroductionLetterDetails;
            var model = empTrackResult.Response.EmpTrack;

            // AJAX calls get only the partial view, for loading the form into an existing page,
            // while direct navigation gets the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }


        /// <summary>
        /// افزودن پیگیری برای سایر کارمندان
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3169 })]
        public async Task<ActionResult> Save(List<ApiOtherEmployeeTrackModel> employeeTrack, int statusId, bool isAdd, string sectionCodes, int? employeeId)
        {
            try
            {
                // The posted rows and flags are wrapped into one model, with employeeId carried as
                // employeeCode.
                var model = new CustomSaveOtherEmployeeTrackModel()
                {
                    employeeCode = employeeId,
                    isAdd = isAdd,
                    sectionCodes = sectionCodes,
                    statusId = statusId,
                    OtherEmployeeTrackList = employeeTrack
                };

                var result = await _apiWFService.AddWfOtherEmployeeTrack(model);

                // A failed result that has a message is sent back as it is, and the per-row flags
                // are not read.
                if (!result.IsSucceded && !string.IsNullOrEmpty(result.Message))
                {
                    return Json(new { isSuccess = result.IsSucceded, message = result.Message });
                }

                // Response has one flag per saved row, and these flags alone decide isSuccess
                // below, even when the service reported failure without a message. For example,
                // [true, false, true] takes the middle branch: success with the partial-save
                // message. An empty list passes All and is reported as full success.
                List<bool> lstIsSavedSucceded = result.Response;
                var isSuccess = result.IsSucceded;
                var message = result.Message;

                if (lstIsSavedSucceded.All(p => p == true))
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveSuccess : result.Message;
                }
                else if (lstIsSavedSucceded.Any(p => p == true))
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : result.Message;
                }
                else
                {
                    isSuccess = false;
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveFailed : result.Message;
                }

                return Json(new { isSuccess, message });
            }
            catch (Exception ex)
            {
                // The exception is logged and execution falls through to the generic error
                // response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Employee Tracks Error");
            }

            // Reached only after an exception, because every other path returns inside the try
            // block.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// حذف رکورد پیگیری کاری برای سایر کارمندان
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3168 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWFService.RemoveOtherEmployeeTrack(id);

                var response = result.Response;
                var isSuccess = result.IsSucceded;
                var message = result.Message;

                // The service's own message is kept when present, and the standard delete texts
                // are used only when it is empty.
                if (isSuccess)
                {
                    isSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    isSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new { isSuccess, message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Employee Tracks Error");
            }

            // Reached only when the service call or reading its result threw.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion Other Employee Action
        #endregion Actions

        #region methods
        [HttpPost]
        public async Task<ActionResult> CheckEmployeesHaveTrack(string sectionCodes)
        {
            // sectionCodes is a comma-separated list, so "10,20" becomes ["10","20"]; an empty
            // string gives a list with one empty entry.
            var GetSection = sectionCodes.Split(',').ToList();
            var employeeSearchModel = new EmployeeSearch(true);
            employeeSearchModel.SectionCode = GetSection;
            // The search is limited to the current user's employees and locations, so the check
            // covers only employees that user can see.
            employeeSearchModel.UserEmployees = CurrentUser.UserEmployees;
            employeeSearchModel.LocationCode = CurrentUser.LocationCode;
            employeeSearchModel.SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList();
            var result = await _apiWFService.CheckEmployeesHaveTrack(employeeSearchModel);

            // The service response is returned unchanged under the employeeTrackCountList key.
            return Json(new { employeeTrackCountList = result.Response });
        }

        /// <summary>
        /// دریافت پیگیری گردش کار      
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public async Task<JsonResult> GetVacationEmployeeTrack(int employeeId, int requestTypeId, byte vacationCode)
        {
            // The config value is parsed with Convert.ToBoolean, which accepts "true" or "false"
            // in any letter case and throws on other text. When the value is false, the service is
            // not called.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkByVacationTracks").ConfigValue))
            {
                var result = await _apiWFService.GetVacationEmployeeTrack(employeeId, requestTypeId, vacationCode);

                var dtoTrack = result.Response;

                return Json(dtoTrack, JsonRequestBehavior.AllowGet);
            }

            // With vacation tracks turned off, the client still gets an object, with every field
            // at its default, so it can read the same shape.
            return Json(new ApiOtherEmployeeTrackModel(), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// دریافت پیگیری گردش کار      
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public async Task<JsonResult> GetOtherEmployeeTrack(int employeeId, int requestTypeCode
            , int otherCode = 0, bool isOverloadBudget = false)
        {
            // otherCode and isOverloadBudget fall back to 0 and false when the caller omits them,
            // and are forwarded as they are.
            var result = await _apiWFService.GetOtherEmployeeTrackFromOtherEmp(employeeId, requestTypeCode, otherCode, isOverloadBudget);

            var employeeTrack = result.Response.EmployeeTrackDto;
            // Only the track id and name go to the client. With no track found, both are empty
            // strings, so the client can check for an empty trackId instead of a missing object.
            if (employeeTrack != null)
            {
                return Json(new { trackId = employeeTrack.TrackId, trackName = employeeTrack.TrackName }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(new { trackId = String.Empty, trackName = String.Empty }, JsonRequestBehavior.AllowGet);
            }
        }
        #endregion
    }
}
