/*
 * An MVC controller for appraisal goal settings that hands every read and write to an injected
 * performance-system API service and turns the replies into views or JSON. Grid reads return Kendo
 * DataSourceResult JSON. Form actions first fill ViewBag with lookup lists and then render a
 * partial view for AJAX requests or a full view otherwise. Write actions reply with an anonymous
 * IsSuccess/Message object. They send service failures to ResponseFailedMessage, and when an
 * exception occurs they log it and return a general error. Each public action is gated by a
 * DALTATOPermissionAction list of security privileges.
 */
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.BasicData.Resources;
using Models.Base.Resources;
using Models.PMS;
using Models.PMS.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.PMS.PerformanceSystem;
using Models.Base;
using AppraisalGoalSettingRes = Models.PMS.Resources.AppraisalGoalSettingRes;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class AppraisalGoalSettingController : BaseController
    {
        /// <summary>
        /// The only data source for this controller; no action reads storage directly, so any
        /// change to lookups, persistence or mail sending lives behind this interface.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        /// <summary>
        /// The service instance comes from the caller (dependency injection), and every request
        /// handled by this controller instance uses it.
        /// </summary>
        public AppraisalGoalSettingController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting })]
        [Audit]
        public ActionResult Index()
        {
            // Returns only the page shell; the grid on it loads its rows through
            // AppraisalGoalSetting_Read.
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting })]
        public async Task<ActionResult> AppraisalGoalSetting_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // The search filter goes to the service unchanged; the Kendo request's paging, sorting
            // and filtering are applied afterwards, in memory, by ToDataSourceResult on the
            // returned list.
            var result = await _apiService.AppraisalGoalSetting_Read(search);

            var data = result.Response;
            // A null Response becomes an empty list, so the grid gets a result with zero rows
            // instead of a null. AllowGet lets the grid read through a GET request.
            if (data == null) { data = new List<AppraisalGoalSettingModel>(); }

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Edit, (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Add })]
        public async Task<ActionResult> Save(int? id, int appraisalSettingCode)
        {
            AppraisalGoalSettingModel model;

            // The three lookup lists are loaded before branching, so both add and edit forms get
            // them; each ViewBag entry holds whatever Response the service returned.
            var companyGoalList = await _apiService.GetCompanyGoalList();
            ViewBag.CompanyGoal = companyGoalList.Response;

            var goalTypeList = await _apiService.GetGoalTypeList();
            ViewBag.GoalType = goalTypeList.Response;

            var measureToolList = await _apiService.GetMeasureToolList();
            ViewBag.MeasureTool = measureToolList.Response;

            // With an id, the existing record is loaded and a failed service call ends the request
            // before anything is rendered. Without an id, a new model is built whose only preset
            // value is the appraisalSettingCode from the request.
            if (id.HasValue)
            {
                var result = await _apiService.GetAppraisalGoalSetting(id);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }

                model = result.Response;
            }
            else
            {
                model = new AppraisalGoalSettingModel()
                {
                    AppraisalSettingCode = appraisalSettingCode
                };
            }

            // AJAX callers, such as a dialog inside the page, get only the partial markup; direct
            // navigation gets the full layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Edit, (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Add })]
        public async Task<ActionResult> Save(AppraisalGoalSettingModel model)
        {
            // An invalid model stops here with the model-binding errors as the message, and no
            // service call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { IsSuccess = false, Message = GetModelError() });
            }

            try
            {
                // A non-null AppraisalGoalSettingCode selects edit, and null selects add. For
                // example, a code of 15 goes to EditAppraisalGoalSetting, while a posted form
                // without a code reaches AddAppraisalGoalSetting.
                if (model.AppraisalGoalSettingCode != null)
                {
                    var response = await _apiService.EditAppraisalGoalSetting(model);

                    return response.IsSucceded ? Json(new { IsSuccess = true, Message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage(response.Message, response.StatusCode);
                }

                var result = await _apiService.AddAppraisalGoalSetting(model);

                return result.IsSucceded ? Json(new { IsSuccess = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error reply below, so the
                // client still gets an IsSuccess false object rather than an error page.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.SystemError, "Save Appraisal Goal Setting Error");
            }

            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The raw integer id is passed straight to the service; this action does not
                // decrypt it.
                var response = await _apiService.RemoveAppraisalGoalSetting(id);

                return response.IsSucceded ? Json(new { IsSuccess = true, Message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.SystemError, "Delete  Appraisal Goal Setting Error");
            }

            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting })]
        public async Task<ActionResult> Details(string strId)
        {
            // The id arrives as an encrypted string and is decrypted to an int. An empty strId
            // leaves 0, and a decrypted 0 is also treated as no id, so in both cases the service
            // receives null.
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }
            id = id == 0 ? null : id;

            // The view model is whatever Response holds; IsSucceded is not checked here.
            var result = await _apiService.GetAppraisalGoalSettingDetails(id);

            var model = result.Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting })]
        public async Task<ActionResult> SettingGoals(string strId)
        {
            // Uses the same decrypt-and-null-on-zero handling as Details.
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }
            id = id == 0 ? null : id;

            var companyGoalList = await _apiService.GetCompanyGoalList();
            ViewBag.CompanyGoal = companyGoalList.Response;

            var goalTypeList = await _apiService.GetGoalTypeList();
            ViewBag.GoalType = goalTypeList.Response;

            var measureToolList = await _apiService.GetMeasureToolList();
            ViewBag.MeasureTool = measureToolList.Response;

            // Unlike the GET Save, the record lookup runs even when id is null; any unsuccessful
            // result ends the request through ResponseFailedMessage.
            var result = await _apiService.GetAppraisalGoalSetting(id);

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage(result.Message, result.StatusCode);
            }

            var model = result.Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting })]
        public async Task<ActionResult> ResponsibleSettingGoals(int id)
        {
            // Builds the form for adding a responsible to one goal setting detail. The detail code
            // is put both in ViewBag and on the new model, so the view and the posted form both
            // carry it.
            AppraisalGoalSettingResponsibleModel model = new AppraisalGoalSettingResponsibleModel();

            var departmentList = await _apiService.GetDepartmentsList();
            ViewBag.Departments = departmentList.Response;

            var positionList = await _apiService.GetPositionsList();
            ViewBag.Positions = positionList.Response;

            var secuserList = await _apiService.GetSecurityUserList();
            ViewBag.SecurityUser = secuserList.Response;

            ViewBag.AppraisalGoalSettingDetailCode = id;
            model.AppraisalGoalSettingDetailCode = id;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting })]
        public async Task<ActionResult> ResponsibleSettingGoalsDetails(int id)
        {
            // Loads the same three lookups as ResponsibleSettingGoals but renders without a model;
            // the view receives the detail code only through ViewBag.
            var departmentList = await _apiService.GetDepartmentsList();
            ViewBag.Departments = departmentList.Response;

            var positionList = await _apiService.GetPositionsList();
            ViewBag.Positions = positionList.Response;

            var secuserList = await _apiService.GetSecurityUserList();
            ViewBag.SecurityUser = secuserList.Response;

            ViewBag.AppraisalGoalSettingDetailCode = id;

            if (Request.IsAjaxRequest())
            {
                return PartialView();
            }

            return View();
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Planning })]
        public async Task<ActionResult> SaveAppraisalGoalSettingDetailResponsible(AppraisalGoalSettingResponsibleModel model)
        {
            try
            {
                var result = await _apiService.SaveAppraisalGoalSettingDetailResponsible(model);

                return result.IsSucceded ? Json(new { IsSuccess = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.SystemError, "Save Appraisal Goal Setting Detail Responsible Error");
            }

            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting })]
        public async Task<ActionResult> GetAppraisalGoalSettingDetailResponsible([DataSourceRequest] DataSourceRequest request,
            int appraisalGoalSettingDetailCode)
        {
            // Supplies the responsibles grid for a single detail code; as with the main grid, a
            // null Response becomes an empty list before Kendo applies its request.
            var result = await _apiService.GetAppraisalGoalSettingDetailResponsible(appraisalGoalSettingDetailCode);

            var data = result.Response;
            if (data == null) { data = new List<AppraisalGoalSettingResponsibleModel>(); }

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Delete })]
        public async Task<ActionResult> DeleteAppraisalGoalSettingDetailResponsible(int id)
        {
            try
            {
                var result = await _apiService.DeleteAppraisalGoalSettingDetailResponsible(id);

                return result.IsSucceded ? Json(new { IsSuccess = true, Message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.SystemError, "Delete Appraisal Goal Setting Detail Responsible Error");
            }

            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Planning })]
        public async Task<ActionResult> SendGoalMail(int id)
        {
            try
            {
                // On failure the reply uses a fixed resource message instead of the service's
                // message, but keeps the service's status code.
                var result = await _apiService.SendGoalMail(id);

                return result.IsSucceded ? Json(new { IsSuccess = true, Message = AppraisalGoalSettingRes.EmailSentSuccessfullyMSg })
                    : ResponseFailedMessage(AppraisalGoalSettingRes.FailedSendEmailMSg, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.SystemError, "Send Goal Mail Error");
            }

            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PMS_AppraisalGoalSetting_Planning })]
        public async Task<ActionResult> SendToDepartmentManagers(int id)
        {
            try
            {
                // Follows the same pattern as SendGoalMail: it needs the planning privilege,
                // replies with resource texts for success and failure, and passes the service's
                // status code through on failure.
                var result = await _apiService.SendGoalsToDepartmentManagers(id);

                return result.IsSucceded ? Json(new
                {
                    IsSuccess = true,
                    Message = AppraisalGoalSettingRes.MSgSentToDepartmentManagersSuccessfully
                })
                    : ResponseFailedMessage(AppraisalGoalSettingRes.MsgSendFailed, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.SystemError, "Send Goal Mail Error");
            }

            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
