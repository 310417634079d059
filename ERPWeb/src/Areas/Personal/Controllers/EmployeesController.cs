/*
 * MVC controller for employee records that lists, creates, edits, deletes and shows employees
 * through the personal API service. It also loads payroll lookup lists (profile or basis, and
 * currencies) into ViewBag for the forms. Ids for the Save and Details pages travel encrypted:
 * EncryptUrl builds the link, and those actions decrypt strId with GetDecryptedParam, treating 0
 * as no id. GetEmployeeDetails keeps the loaded employee in session under "employeeDetails". The
 * two Refresh partial actions reuse that value when its EmployeeCode matches and otherwise reload
 * from the API. The remaining actions pass tax, insurance, salary, section search and dashboard
 * data from the API through as JSON or views.
 */
using Models.Security;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATOArchitectureBase.Paging;
using Models.Personal.PersonalApi;
using Models.Base;
using Kendo.Mvc.UI;
using Models.Personal;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using Models.Base.Resources;
using Models.Personal.Resources;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using BLL.Base;
using Models.Payroll;
using ERPWeb.Helper;
using ERPWeb.Areas.Payroll.IServices;
using Models.Logging;
using System.Runtime.Caching;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeesController : BaseController
    {
        private readonly IApiPersonalService _apiServicePersonal;
        private readonly IApiPayrollService _apiPayrollService;

        #region Construction ...

        public EmployeesController(IApiPersonalService apiServicePersonal, IApiPayrollService apiPayrollService)
        {
            _apiServicePersonal = apiServicePersonal;
            _apiPayrollService = apiPayrollService;
        }


        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellView })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellView })]
        public async Task<ActionResult> Employees_Read([DataSourceRequest] DataSourceRequest request, EmployeesSearchApiModel search)
        {
            // The search is always limited to the current user's location, overwriting any
            // location the client sent.
            search.SrchLocationCode = CurrentUser.LocationCode;
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiServicePersonal.GetEmployeeSearch(search);
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<PersonalCommonRes>(apiResult.Message, apiResult.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(apiResult.Response), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EncryptUrl(int? id, bool isDetails = false)
        {
            // A null id becomes 0 before encryption, so the link for a new employee carries an
            // encrypted "0", which Save maps back to null. The encrypted text is URL-encoded so
            // that it survives as a query-string value.
            var urlParam = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(((int?)id ?? 0).ToString()));

            // isDetails true links to Details, otherwise to Save. The encrypted id is appended by
            // hand as strId.
            var url = Url.Action(isDetails ? "Details" : "Save", "Employees", new { area = "Personal" }) + $"?strId={urlParam}";
            return Json(new { url }, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellEdit, (int)SecurityPrivilegeEnum.PersonellAdd })]
        public async Task<ActionResult> Save(string strId)
        {
            // Starting at 0 means a missing strId and a decrypted 0 both end up on the new-record
            // path below.
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }

            EmployeeApiModel model;

            // 0 is turned into null, which is what marks a new employee here.
            id = id == 0 ? null : id;
            if (id == null)
            {
                var clientNow = GetClientDateTime(DateTime.UtcNow);

                model = new EmployeeApiModel();

                var nextEmployeeCodeRes = await _apiServicePersonal.GetEmployeeNextFileNumber();
                // If the next-file-number call fails, the form suggests file number 1.
                model.FileNumber = nextEmployeeCodeRes.IsSucceded ? nextEmployeeCodeRes.Response : 1;

                // Hiring and contract dates default to the client's current date. The Hijri fields
                // are computed from that same value, so both calendars show the same day.
                model.HiringDate = clientNow;
                model.HiringDateHijri = DateUtilities.ConvertDateToHijri(clientNow);
                model.ContractDate = clientNow;
                model.ContractDateHijri = DateUtilities.ConvertDateToHijri(clientNow);
            }
            else
            {
                var apiResultModel = await _apiServicePersonal.GetEmployee(id);
                if (!apiResultModel.IsSucceded)
                    return ResponseFailedMessage<PersonalCommonRes>(apiResultModel.Message, apiResultModel.StatusCode);

                model = apiResultModel.Response;
            }

            // Save fills ViewBag.Basis from GetListEmployeeProfile, while Details and
            // RefreshSalaryDetailsPartial fill it from GetBasisList. Neither lookup response is
            // checked for success.
            var apiRes = await _apiPayrollService.GetListEmployeeProfile();
            ViewBag.Basis = apiRes.Response;

            var apiResCurrency = await _apiPayrollService.GetCurrencyList();
            ViewBag.Currencies = apiResCurrency.Response;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellEdit, (int)SecurityPrivilegeEnum.PersonellAdd, (int)SecurityPrivilegeEnum.PersonellApprove })]
        public async Task<ActionResult> Save(EmployeeApiModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { Success = false, Message = GetModelError() });

            try
            {
                //--- Remove the employees list from cache memory
                var cachedEmployeesKey = $"EmployeesByUserPrivilege_{CurrentUser.UserCode}";

                // The key is per user, so only the current user's cached employee list is removed.
                // It is removed before the API call, so even a failed save clears it.
                var cachedEmployees = MemoryCache.Default;
                cachedEmployees.Remove(cachedEmployeesKey);

                // A non-null EmployeeCode edits that employee. A null one adds a new employee.
                if (model.EmployeeCode != null)
                {
                    var apiResModel = await _apiServicePersonal.EditEmployee(model, (int)model.EmployeeCode);
                    return apiResModel.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<PersonalCommonRes>(apiResModel.Message, apiResModel.StatusCode);
                }
                else
                {
                    var apiResModel = await _apiServicePersonal.AddEmployee(model);
                    // On add, the success message is formatted with the FileNumber returned by the
                    // API, which may differ from the number suggested on the form.
                    return apiResModel.IsSucceded ? Json(new { Success = true, Message = string.Format(EmployeeRes.MsgSaveSuccessWithFileNumber, apiResModel.Response.FileNumber), }) : ResponseFailedMessage<PersonalCommonRes>(apiResModel.Message, apiResModel.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Save Employee Error");
            }

            // Reached only after an exception has been caught and logged.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var apiDelete = await _apiServicePersonal.RemoveEmployee(id);
                return apiDelete.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<PersonalCommonRes>(apiDelete.Message, apiDelete.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Delete Employee Error");
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellView })]
        public async Task<ActionResult> Details(string strId)
        {
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }

            // With no id or a decrypted 0, GetEmployee is called with null, and the API's answer
            // decides whether a view or an error is returned.
            id = id == 0 ? null : id;

            var apiModelRes = await _apiServicePersonal.GetEmployee(id);
            EmployeeApiModel model;
            if (!apiModelRes.IsSucceded)
                return ResponseFailedMessage<PersonalCommonRes>(apiModelRes.Message, apiModelRes.StatusCode);

            model = apiModelRes.Response;

            var apiRes = await _apiPayrollService.GetBasisList();
            ViewBag.Basis = apiRes.Response;

            var apiResCurrency = await _apiPayrollService.GetCurrencyList();
            ViewBag.Currencies = apiResCurrency.Response;

            return View(model);
        }

        #endregion
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellView })]
        public async Task<JsonResult> GetEmployeeDetails(int employeeId)
        {
            // IsSucceded is not checked. Response is stored in session as is and replaces any
            // employee stored earlier, which the Refresh actions below depend on.
            var apiResult = await _apiServicePersonal.GetEmployee(employeeId);
            var details = apiResult.Response;

            // Store in session
            Session["employeeDetails"] = details;

            return Json(details, JsonRequestBehavior.AllowGet);
        }

        //--- Refresh social insurance partial view
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellView })]
        public async Task<ActionResult> RefreshSocialInsurancePartial(int employeeId)
        {
            // The session value is reused only if it is an EmployeeApiModel whose EmployeeCode
            // equals employeeId. Otherwise the employee is fetched fresh and is not written back
            // to session.
            var repeatMandatory = Session["employeeDetails"] as EmployeeApiModel;
            if (repeatMandatory == null || repeatMandatory.EmployeeCode != employeeId)
                repeatMandatory = (await _apiServicePersonal.GetEmployee(employeeId)).Response;

            return PartialView("_SocialInsurance", repeatMandatory);
        }

        //--- Refresh salary details partial view
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PersonellView })]
        public async Task<ActionResult> RefreshSalaryDetailsPartial(int employeeId)
        {
            var salaryDetails = Session["employeeDetails"] as EmployeeApiModel;
            // This uses the same session reuse rule as the social insurance refresh.
            if (salaryDetails == null || salaryDetails.EmployeeCode != employeeId)
                salaryDetails = (await _apiServicePersonal.GetEmployee(employeeId)).Response;

            //--- Basis and Currency
            var apiResponse = await _apiPayrollService.GetBasisList();
            ViewBag.Basis = apiResponse.Response;

            var apiResCurrency = await _apiPayrollService.GetCurrencyList();
            ViewBag.Currencies = apiResCurrency.Response;

            return PartialView("_SalaryDetails", salaryDetails);
        }


        /// <summary>
        /// The Kendo request is not used for paging or filtering. The full API response is
        /// serialized as returned.
        /// </summary>
        public async Task<ActionResult> GetSalaryDetails_Read([DataSourceRequest] DataSourceRequest request)
        {
            var apiResult = await _apiServicePersonal.GetSalaryDetails();
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<PersonalCommonRes>(apiResult.Message, apiResult.StatusCode);

            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> CalcMonthlyTax(double amount)
        {
            var apiResult = await _apiServicePersonal.CalcMonthlyTax(amount);
            if (!apiResult.IsSucceded)
                return Json(new { IsValid = false, Message = apiResult.Message }, JsonRequestBehavior.AllowGet);

            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> CalcMonthlyInsurance(int insuranceCode, double insurableAmount)
        {
            var apiResult = await _apiServicePersonal.CalcMonthlyInsurance(insuranceCode, insurableAmount);
            if (!apiResult.IsSucceded)
                return Json(new { IsValid = false, Message = apiResult.Message }, JsonRequestBehavior.AllowGet);

            // Failures use the same IsValid/Message shape as CalcMonthlyTax.
            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<ActionResult> CalculateSocialInsurance(EmployeeApiModel model)
        {
            var apiResult = await _apiServicePersonal.CalculateSocialInsurance(model);

            // This is a POST action, so the JSON results need no AllowGet.
            if (!apiResult.IsSucceded)
                return Json(new { IsValid = false, Message = apiResult.Message });
            return Json(apiResult.Response);
        }

        public async Task<JsonResult> GetEmployeesBySectionAndFilter(string sectionCode, string filter)
        {

            // When the current user has no location code, the default value of its type is sent to
            // the API.
            var res = await _apiServicePersonal.GetEmployeesBySectionAndFilter(CurrentUser.LocationCode.GetValueOrDefault(), sectionCode, filter);
            var employees = res.Response;
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        #region Comprehensive Penalty Dashboard
        public async Task<ActionResult> PenaltiesDashboard(string strId)
        {
            // strId is decrypted without the empty check that Save and Details make first.
            int employeeId = GetDecryptedParam(strId);

            var response = await _apiServicePersonal.GetEmployeePenaltyComprehensiveData(employeeId);
            // A null response or a null Response yields an empty model, so the dashboard view
            // still renders.
            var model = response?.Response ?? new EmployeePenaltyComprehensiveModel();

            return View(model);
        }

        #endregion

        #region Leave Transactions Dashboard

        public async Task<ActionResult> LeaveTransactionDashboard(string strId)
        {
            int employeeId = GetDecryptedParam(strId);

            var response = await _apiServicePersonal.LeaveTransactionDashboard(employeeId);
            // This has the same fallback as the penalty dashboard: a missing response gives an
            // empty leave-transaction model.
            var model = response?.Response ?? new EmployeeLeaveTransactionComprehensiveModel();

            return View(model);
        }

        #endregion
    }
}
