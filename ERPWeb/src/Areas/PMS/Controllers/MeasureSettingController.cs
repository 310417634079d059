/*
 * MVC controller for the setup of performance measures: listing, creating, editing, viewing and
 * deleting measure settings, and assigning per-employee target values to a setting. Most data goes
 * through the injected API service. Employee lists and the target-request check instead go through
 * repositories opened on the controller's connection string and language. Posted settings pass
 * ModelState first, then CheckValidation, and only then the add or edit call. CheckValidation also
 * fills the string default values and child codes that the API receives. Lower, upper and target
 * values are stored as strings and turned into dates or doubles, depending on the measure type's
 * TargetValueTypeCode.
 */
#region NameSpaces

using BLL.Common;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.PMS;
using Models.PMS.Resources;
using Models.Personal;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
#endregion

namespace ERPWeb.Areas.PMS.Controllers
{
    public class MeasureSettingController : BaseController
    {
        /// <summary>
        /// Every action that reads or writes measure settings goes through this service. Each call
        /// returns a wrapper, and the actions check its IsSucceded flag before they use Response.
        /// </summary>
        private readonly IApiPMSService _apiService;

        /// <summary>
        /// The API service comes in through the constructor; the controller keeps no other state of
        /// its own between requests.
        /// </summary>
        public MeasureSettingController(IApiPMSService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 10116 })]
        public async Task<ActionResult> Index()
        {
            // Both lookup lists are read without checking IsSucceded. A failed call that leaves
            // Response null still renders the page, because the lines below put an empty list in
            // its place.
            var measureTypeResponse = await _apiService.GetMeasureTypeList();
            var measureTypeList = measureTypeResponse.Response;
            var measureCategoryResponse = await _apiService.GetMeasureCategorys();
            var measureCategoryList = measureCategoryResponse.Response;
            ViewBag.MeasureTypeList = measureTypeList ?? new List<MeasureTypeModel>();
            ViewBag.MeasureCategoryList = measureCategoryList ?? new List<MeasureCategoryModel>();
            return View();
        }

        #region Measure Setting Actions
        /// <summary>
        /// Paging happens on the server: the Kendo grid request becomes the API's paging request,
        /// and the paged result comes back in Kendo's DataSourceResult shape. A failed call returns
        /// the API's own message and status code instead of grid data.
        /// </summary>
        public async Task<ActionResult> MeasureSetting_Read([DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, SearchMeasureSettingModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var settingResponse = await _apiService.GetMeasureSetting_Read(search);
            return !settingResponse.IsSucceded ? ResponseFailedMessage<PMSCommonRes>(settingResponse.Message, settingResponse.StatusCode) :
                 Json(ConvertPagingResultToDataSourceResult(settingResponse.Response), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> MeasureSettingEmployee_Read([DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request
           , MeasureSettingEmployeeSearch employeeSearch)
        {
            // The candidate employees come from the local repository, not from the API. They are
            // filtered by the current user's location, the current country and the division,
            // department, section, position and level codes the grid posted.
            var employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
            var employees = employeeRepository.GetEmployeesForMeasureSetting(CurrentUser.LocationCode, CurrentCountry
                , employeeSearch.DivisionsCodes, employeeSearch.DepartmentCodes, employeeSearch.SectionCodes, employeeSearch.PositionCodes, employeeSearch.LevelCodes);

            WebApiResponse<List<MeasureSettingEmployeeModel>> employeeResponse = new WebApiResponse<List<MeasureSettingEmployeeModel>>();
            var selectedEmployees = new List<MeasureSettingEmployeeModel>();

            // A null MeasureSettingCode makes this lifted comparison false, just like zero, so a
            // setting that is not yet saved shows every candidate unselected.
            if (employeeSearch.MeasureSettingCode > 0)
            {
                employeeResponse = await _apiService.GetMeasureSettingEmployees(employeeSearch.MeasureSettingCode.Value);
                selectedEmployees = employeeResponse.Response ?? new List<MeasureSettingEmployeeModel>();
            }

            var result = new List<MeasureSettingEmployeeModel>();

            // Each candidate is marked selected if its code appears among the setting's stored
            // employees. The Any scan runs once per candidate, so the work grows with candidates
            // times selected employees.
            foreach (var employee in employees)
            {
                result.Add(new MeasureSettingEmployeeModel()
                {
                    MeasureSettingCode = employeeSearch.MeasureSettingCode,
                    EmployeeCode = employee.EmployeeCode,
                    EmployeeName = CurrentLanguage == Models.Base.Languages.Arabic ? employee.Arabic_Name : employee.Name,
                    IsSelected = selectedEmployees.Any(p => p.EmployeeCode == employee.EmployeeCode)
                });
            }

            // The whole list is built in memory, so Kendo's ToDataSourceResult does the paging,
            // sorting and filtering here rather than the database.
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region Edit
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 10117, 10118 })]
        public async Task<ActionResult> Save(string strId)
        {
            // The id starts at 0 and is set only when an encrypted id is passed. Zero then becomes
            // null, so both a missing strId and one that decrypts to 0 open an empty form for a
            // new setting.
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }
            id = id == 0 ? null : id;
            if (id.HasValue)
            {
                var response = await _apiService.GetMeasureSetting(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
                }
                var measureSetting = response.Response;

                // A TargetValueTypeCode of 1 marks a date measure. The stored strings are parsed
                // into the date fields the form binds to, and ViewBag tells the view to show date
                // inputs. Any other code parses them as doubles into the numeric fields.
                if (measureSetting.MeasureType.TargetValueTypeCode == 1)
                {
                    measureSetting.DefaultLowerValueDate = Convert.ToDateTime(measureSetting.DefaultLowerValue);
                    measureSetting.DefaultUpperValueDate = Convert.ToDateTime(measureSetting.DefaultUpperValue);
                    measureSetting.DefaultTargetDate = Convert.ToDateTime(measureSetting.DefaultTargetValue);

                    ViewBag.IsTargetValueDate = true;
                }
                else
                {
                    ViewBag.IsTargetValueDate = false;
                    measureSetting.NumberDefaultLowerValue = Convert.ToDouble(measureSetting.DefaultLowerValue);
                    measureSetting.NumberDefaultUpperValue = Convert.ToDouble(measureSetting.DefaultUpperValue);
                    measureSetting.NumberDefaultTargetValue = Convert.ToDouble(measureSetting.DefaultTargetValue);
                }


                return View(measureSetting);
            }
            else
            {
                DateTime today = GetClientDateTime(DateTime.UtcNow);
                // A new setting starts with all values empty and numeric inputs. The
                // date-or-number choice for it is left to the posted TargetValueTypeCode that
                // CheckValidation reads.
                var measureSetting = new MeasureSettingModel { };

                ViewBag.IsTargetValueDate = false;
                return View(measureSetting);
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 10120 })]
        public async Task<ActionResult> Save(MeasureSettingModel model)
        {
            // Attribute validation runs first. CheckValidation only sees models that already bind
            // and validate, and it must run before the API call because it writes the string
            // default values the API saves.
            if (!ModelState.IsValid)
            {
                return Json(new { Succeeded = false, Message = GetModelError() });
            }

            try
            {
                string errorMessage = "";
                if (!CheckValidation(model, out errorMessage))
                {
                    return Json(new { Succeeded = false, Message = errorMessage });
                }

                // A posted MeasureSettingCode means the setting already exists, so it is edited
                // under that code; without one it is added as new.
                if (model.MeasureSettingCode.HasValue)
                {
                    var editResponse = await _apiService.EditMeasureSetting(model, model.MeasureSettingCode);

                    return editResponse.IsSucceded ? Json(new
                    {
                        Succeeded = true,
                        Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess
                    }) : ResponseFailedMessage<PMSCommonRes>(editResponse.Message, editResponse.StatusCode);
                }
                else
                {
                    var response = await _apiService.AddMeasureSetting(model);

                    return response.IsSucceded ? Json(new
                    {
                        Succeeded = true,
                        Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess
                    }) : ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // An exception is only logged; control then reaches the generic error reply below,
                // so the client always gets JSON with Succeeded false.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Measure Setting Error");

            }
            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 10119 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The plain id is sent straight to the API; unlike the view actions, there is no
                // decryption here.
                var response = await _apiService.RemoveMeasureSetting(id);

                return response.IsSucceded ? Json(new
                {
                    Succeeded = true,
                    Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess
                }) : ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Measure Setting Error");

            }
            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Details
        public async Task<ActionResult> Details(string strId)
        {
            // With no strId the lookup runs with id 0. Whatever the API returns for that id
            // decides whether the failure reply below is used.
            int id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }
            var response = await _apiService.GetMeasureSetting(id);
            if (!response.IsSucceded || response.Response == null)
            {
                return ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
            }
            var measureSetting = response.Response;
            // Only date measures need converting here; numeric values are left as the stored
            // strings for the view.
            if (measureSetting.MeasureType.TargetValueTypeCode == 1)
            {
                measureSetting.DefaultLowerValueDate = Convert.ToDateTime(measureSetting.DefaultLowerValue);
                measureSetting.DefaultUpperValueDate = Convert.ToDateTime(measureSetting.DefaultUpperValue);
                measureSetting.DefaultTargetDate = Convert.ToDateTime(measureSetting.DefaultTargetValue);
            }
            var employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
            // The names of the assigned employees are loaded from the local repository by their
            // codes, and the view gets them apart from the model.
            List<EmployeeModel> employee = employeeRepository.GetEmployeeNameByIdz(measureSetting.MeasureSettingEmployees.Select(p => p.EmployeeCode).ToList());

            ViewBag.SettingEmployees = employee;
            return View(measureSetting);
        }
        #endregion

        #region Check Validation

        private bool CheckValidation(MeasureSettingModel model, out string Message)
        {
            // The maximum is read from configuration on every call and parsed with
            // Convert.ToInt32. For example, with a configured 40, a DefaultContributionRate of 45
            // fails and the message is formatted with 40. A null rate skips the check.
            int maxContributionRateForEachElement = Convert.ToInt32(CommonHelper.GetConfigParameter("Trgt_MaxContributionRateForEachElement").ConfigValue);

            if (model.DefaultContributionRate != null)
            {
                if (model.DefaultContributionRate > maxContributionRateForEachElement)
                {
                    Message = string.Format(PMSCommonRes.MsgMaxDefaultContributionRate, maxContributionRateForEachElement);
                    return false;
                }
            }

            // This block changes the posted model as well as checking it. A new setting has its
            // codes cleared on all five organisation child lists, so the API does not get stale
            // parent codes. An existing setting instead stamps its own code onto every selected
            // employee row.
            if (model.MeasureSettingCode == null)
            {
                if (model.MeasureSettingDivisions != null)
                    model.MeasureSettingDivisions.ForEach(p => p.MeasureSettingCode = null);

                if (model.MeasureSettingDepartments != null)
                    model.MeasureSettingDepartments.ForEach(p => p.MeasureSettingCode = null);

                if (model.MeasureSettingSections != null)
                    model.MeasureSettingSections.ForEach(p => p.MeasureSettingCode = null);

                if (model.MeasureSettingPositions != null)
                    model.MeasureSettingPositions.ForEach(p => p.MeasureSettingCode = null);

                if (model.MeasureSettingLevels != null)
                    model.MeasureSettingLevels.ForEach(p => p.MeasureSettingCode = null);


            }
            else
            {
                if (model.MeasureSettingEmployees != null)
                    model.MeasureSettingEmployees.ForEach(p => p.MeasureSettingCode = model.MeasureSettingCode);
            }

            // Date measures compare the date fields and numeric measures the number fields, but
            // the rules are the same. Everything is skipped when all three values are null. C#
            // lifted comparisons are false when either side is null, so a missing operand never
            // fails the ordering checks.
            if (model.TargetValueTypeCode == 1)
            {
                if (model.DefaultTargetDate != null || model.DefaultLowerValueDate != null || model.DefaultUpperValueDate != null)
                {
                    // HowToMeasureCode 1 needs lower < target < upper. For example, lower 10,
                    // target 20 and upper 30 passes, while lower 20 with target 20 fails on the
                    // first check because equal values are rejected.
                    if (model.HowToMeasureCode == 1)
                    {
                        if (model.DefaultLowerValueDate >= model.DefaultTargetDate)
                        {
                            Message = PMSCommonRes.MsgDefaultLowerLessThanDefaultTargetValue;
                            return false;
                        }

                        if (model.DefaultUpperValueDate <= model.DefaultTargetDate)
                        {
                            Message = PMSCommonRes.MsgDefaultUpperGraterThanDefaultTargetValue;
                            return false;
                        }
                    }

                    // HowToMeasureCode 2 reverses the order and needs lower > target > upper. For
                    // example, lower 30, target 20 and upper 10 passes, while lower 20 with target
                    // 20 fails.
                    if (model.HowToMeasureCode == 2)
                    {
                        if (model.DefaultLowerValueDate <= model.DefaultTargetDate)
                        {
                            Message = PMSCommonRes.MsgDefaultLowerGraterThanDefaultTargetValue;
                            return false;
                        }

                        if (model.DefaultUpperValueDate >= model.DefaultTargetDate)
                        {
                            Message = PMSCommonRes.MsgDefaultUpperLessThanDefaultTargetValue;
                            return false;
                        }
                    }

                    // The dates are stored as strings with the time part removed, formatted by
                    // ToShortDateString in the server's current culture. The date branch of Save
                    // and Details reads them back with Convert.ToDateTime.
                    model.DefaultLowerValue = model.DefaultLowerValueDate.GetValueOrDefault().Date.ToShortDateString();
                    model.DefaultUpperValue = model.DefaultUpperValueDate.GetValueOrDefault().Date.ToShortDateString();
                    model.DefaultTargetValue = model.DefaultTargetDate.GetValueOrDefault().Date.ToShortDateString();
                }
            }
            else
            {
                if (model.NumberDefaultTargetValue != null || model.NumberDefaultLowerValue != null || model.NumberDefaultUpperValue != null)
                {
                    if (model.HowToMeasureCode == 1)
                    {
                        if (model.NumberDefaultLowerValue >= model.NumberDefaultTargetValue)
                        {
                            Message = PMSCommonRes.MsgDefaultLowerLessThanDefaultTargetValue;
                            return false;
                        }

                        if (model.NumberDefaultUpperValue <= model.NumberDefaultTargetValue)
                        {
                            Message = PMSCommonRes.MsgDefaultUpperGraterThanDefaultTargetValue;
                            return false;
                        }
                    }

                    if (model.HowToMeasureCode == 2)
                    {
                        if (model.NumberDefaultLowerValue <= model.NumberDefaultTargetValue)
                        {
                            Message = PMSCommonRes.MsgDefaultLowerGraterThanDefaultTargetValue;
                            return false;
                        }

                        if (model.NumberDefaultUpperValue >= model.NumberDefaultTargetValue)
                        {
                            Message = PMSCommonRes.MsgDefaultUpperLessThanDefaultTargetValue;
                            return false;
                        }
                    }

                    // Calling ToString on a null double? gives an empty string. A value left out
                    // of the trio therefore becomes empty and is caught by the required checks
                    // below.
                    model.DefaultLowerValue = model.NumberDefaultLowerValue.ToString();
                    model.DefaultUpperValue = model.NumberDefaultUpperValue.ToString();
                    model.DefaultTargetValue = model.NumberDefaultTargetValue.ToString();
                }
            }

            // All three defaults must be given together or not at all. If any one string is
            // non-empty, the first empty one is reported, checked in the order lower, upper,
            // target.
            if (!string.IsNullOrEmpty(model.DefaultLowerValue) || !string.IsNullOrEmpty(model.DefaultUpperValue) || !string.IsNullOrEmpty(model.DefaultTargetValue))
            {
                if (string.IsNullOrEmpty(model.DefaultLowerValue))
                {
                    Message = PMSCommonRes.DefaultLowerValueRequired;
                    return false;
                }

                if (string.IsNullOrEmpty(model.DefaultUpperValue))
                {
                    Message = PMSCommonRes.DefaultUpperValueRequired;
                    return false;
                }

                if (string.IsNullOrEmpty(model.DefaultTargetValue))
                {
                    Message = PMSCommonRes.DefaultTargetValueRequired;
                    return false;
                }
            }

            // Only a null list is rejected here. An empty employee list with IsSpecificEmployees
            // set still passes.
            if (model.IsSpecificEmployees && model.MeasureSettingEmployees == null)
            {
                Message = PMSCommonRes.MsgMustSelectSpecificEmployees;
                return false;
            }

            // The out parameter is set on every return path, so callers can use Message whether or
            // not the check succeeded.
            Message = "";
            return true;
        }


        #endregion Check Validation

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 10127 })]
        public async Task<ActionResult> AssignEmployee(string strId)
        {
            int id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }

            // The assignation data is scoped to the current user's location. A failed call or a
            // null Response both end in the API's failure message.
            var response = await _apiService.GetMeasureSettingAssignation(id, CurrentUser.LocationCode);
            if (!response.IsSucceded || response.Response == null)
            {
                return ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
            }
            var model = response.Response;
            // The view gets the date-or-number mode through ViewBag. The POST action reads the
            // same mode from the IsDateValue flag on the posted model.
            if (model.MeasureSetting.MeasureType.TargetValueTypeCode == 1)
            {
                ViewBag.IsDateValue = true;
            }
            else
            {
                ViewBag.IsDateValue = false;
            }
            // HowToMeasureCode is copied from the measure type onto the model, because the POST
            // checks the ordering against the value on the posted model.
            model.HowToMeasureCode = model.MeasureSetting.MeasureType.HowToMeasureCode;
            return View(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 10127 })]
        public async Task<ActionResult> AssignEmployee(MeasureSettingAssignEmpsModel measureSettingAssignEmps)
        {
            try
            {
                int maxContributionRateForEachElement = Convert.ToInt32(CommonHelper.GetConfigParameter("Trgt_MaxContributionRateForEachElement").ConfigValue);


                // Rows are checked in order, and the first rule a row breaks ends the request.
                // Nothing is saved unless every row passes.
                var assignationEmployees = measureSettingAssignEmps.MeasureSettingAssignations;

                if (assignationEmployees == null)
                {
                    return Json(new { Succeeded = false, Message = PMSCommonRes.MsgMustSelectSpecificEmployees });
                }

                foreach (var employeeSetting in assignationEmployees)
                {
                    // In date mode all three dates are required and the ordering uses strict
                    // comparisons, so a lower date equal to the target is rejected under
                    // HowToMeasureCode 1.
                    if (measureSettingAssignEmps.IsDateValue)
                    {
                        if (employeeSetting.DateLowerValue == null)
                        {
                            return Json(new { Succeeded = false, Message = PMSCommonRes.LowerValueRequired });
                        }
                        if (employeeSetting.DateUpperValue == null)
                        {
                            return Json(new { Succeeded = false, Message = PMSCommonRes.MsgNumericUpperValueMustBeGraterThanZero });
                        }
                        if (employeeSetting.DateTargetValue == null)
                        {
                            return Json(new { Succeeded = false, Message = PMSCommonRes.TargetValueTypeRequired });
                        }

                        if (measureSettingAssignEmps.HowToMeasureCode == 1)
                        {
                            if (employeeSetting.DateLowerValue >= employeeSetting.DateTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgLowerLessThanTargetValue });
                            }
                            if (employeeSetting.DateUpperValue <= employeeSetting.DateTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgUpperGraterThanTargetValue });
                            }
                        }

                        if (measureSettingAssignEmps.HowToMeasureCode == 2)
                        {
                            if (employeeSetting.DateLowerValue <= employeeSetting.DateTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgLowerGraterThanTargetValue });
                            }
                            if (employeeSetting.DateUpperValue >= employeeSetting.DateTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgUpperLessThanTargetValue });
                            }
                        }
                    }
                    else
                    {
                        // In numeric mode all three numbers are required, but the ordering uses >
                        // and <, so equal values pass. For example, lower 20 with target 20 is
                        // accepted under HowToMeasureCode 1, while lower 21 is rejected.
                        if (employeeSetting.NumericLowerValue == null)
                        {
                            return Json(new { Succeeded = false, Message = PMSCommonRes.LowerValueRequired });
                        }
                        if (employeeSetting.NumericUpperValue == null)
                        {
                            return Json(new { Succeeded = false, Message = PMSCommonRes.MsgNumericUpperValueMustBeGraterThanZero });
                        }
                        if (employeeSetting.NumericTargetValue == null)
                        {
                            return Json(new { Succeeded = false, Message = PMSCommonRes.TargetValueTypeRequired });
                        }

                        if (measureSettingAssignEmps.HowToMeasureCode == 1)
                        {
                            if (employeeSetting.NumericLowerValue > employeeSetting.NumericTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgLowerLessThanTargetValue });
                            }
                            if (employeeSetting.NumericUpperValue < employeeSetting.NumericTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgUpperGraterThanTargetValue });
                            }
                        }

                        if (measureSettingAssignEmps.HowToMeasureCode == 2)
                        {
                            if (employeeSetting.NumericLowerValue < employeeSetting.NumericTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgLowerGraterThanTargetValue });
                            }
                            if (employeeSetting.NumericUpperValue > employeeSetting.NumericTargetValue)
                            {
                                return Json(new { Succeeded = false, Message = PMSCommonRes.MsgUpperLessThanTargetValue });
                            }
                        }
                    }
                    // A contribution rate of exactly zero is rejected. Above zero, each row's rate
                    // is capped by the same configured maximum that CheckValidation applies to the
                    // default rate.
                    if (employeeSetting.ContributionRate == 0)
                    {
                        return Json(new { Succeeded = false, Message = PMSCommonRes.TargetValueRequired });
                    }

                    if (employeeSetting.ContributionRate > maxContributionRateForEachElement)
                    {
                        string MsgErrorMaxContribution = string.Format(PMSCommonRes.MsgMaxContributionRate, maxContributionRateForEachElement);

                        return Json(new { Succeeded = false, Message = MsgErrorMaxContribution });
                    }
                }

                // Only the assignation rows are sent to the API; the mode and HowToMeasureCode on
                // the wrapper model served only the validation above.
                var response = await _apiService.SaveMeasureSettingAssignation(measureSettingAssignEmps.MeasureSettingAssignations);

                return response.IsSucceded ? Json(new
                {
                    Succeeded = true,
                    Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess
                }) : ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Measure Setting Assignation Employee Error");

            }
            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 10127 })]
        public async Task<ActionResult> DeleteMeasureSettingAssignation(int id)
        {
            try
            {
                // The assignation codes tied to this id are fetched first, and the repository
                // checks them for existing target requests. A true result stops the cancellation
                // with a message before the delete call.
                var assignedCodesResponse = await _apiService.GetMeasureSettingAssignationCodes(id);
                var canDeleted = new CommonFunctionRepository(ConnectionString, CurrentLanguage).CheckMeasureSettingAssHaveTargetRequest(assignedCodesResponse.Response);

                if (canDeleted)
                {
                    return Json(new { Succeeded = false, Message = PMSCommonRes.MsgCan_tCancelSettingAssignationHaveReq });
                }

                // The delete happens only after that check finds no target request. Any exception
                // on the way is logged, and the generic error reply is returned.
                var response = await _apiService.DeleteMeasureSettingAssignation(id);

                return response.IsSucceded ? Json(new
                {
                    Succeeded = true,
                    Message = PMSCommonRes.MsgCancelSetingAssignationDon
                }) : ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Measure Setting Assignation Error");

            }
            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
