/*
 * Handles employees registering themselves, or others, for training course plans. Most actions
 * pass their input to the injected training API service. They turn its result (IsSucceded,
 * Response, Message, StatusCode) into a view, a partial view or JSON, and failures go through
 * ResponseFailedMessage. Both details actions share CoursePlanDetailsModel, which loads one
 * employee's registration for a plan and fills in the plan's language name and total session
 * duration. A successful save calls the training hub. The index page's course-level choices are
 * built from a configuration parameter.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Hubs;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.Training;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using DALTATOArchitectureBase.Sec;
using DALTATO.Integration.Dto;
using Models.Training.Resources;
using BLL.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;


namespace ERPWeb.Areas.Training.Controllers
{
    public class CoursePlanRegistrationController : BaseController
    {
        /// <summary>
        /// Every remote call in the controller goes through this injected service. No repository
        /// here reaches the training data directly.
        /// </summary>
        private readonly IApiTrainingService _apiService;

        public CoursePlanRegistrationController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Index()
        {
            // This repository is used only for the language list at the end of the method.
            var repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var courseCategories = await _apiService.GetCourseCategoryList();
            // A null Response becomes an empty list so the view can always enumerate these ViewBag
            // entries.
            ViewBag.CourseCategores = courseCategories.Response ?? new List<CourseCategoryModel>();
            var courses = await _apiService.GetCourses();
            ViewBag.Courses = courses.Response ?? new List<CourseModel>();
            // Levels run from 1 to the configured maximum (see GetCourseLevel).
            ViewBag.CourseLevel = GetCourseLevel();
            ViewBag.languages = repository.GetLanguages();

            return View();
        }

        #region Action

        [HttpPost]
        public async Task<ActionResult> CoursePlanRegistrationSearch([DataSourceRequest] DataSourceRequest request, SearchCoursePlanRegistrationModel search)
        {
            // Country and employee code come from the current session and overwrite whatever was
            // posted. A user without an employee code searches as employee 0.
            search.CountryCode = CurrentCountry;
            search.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            // Page and size come from the posted search, not from the grid request. Sorts are
            // cleared before conversion, so every search is sent unsorted.
            request.Page = search.PagingRequest.Page;
            request.PageSize = search.PagingRequest.PageSize;
            request.Sorts = new List<SortDescriptor>();
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var serviceResult = await _apiService.GetCoursePlanRegistrationsSearch(search);


            // On success only the items of the requested page are rendered, so the client appends
            // them for lazy loading. Any failure renders the not-found partial.
            return serviceResult.IsSucceded ? PartialView("_CoursePlanlLazyload", serviceResult.Response.Items) : PartialView("_CoursePlanRegistrationNotFouend");
        }


        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {

            CoursePlanRegistrationModel model;
            // A null id means a new registration, so an empty model is returned without calling
            // the service.
            if (id != null)
            {
                var response = await _apiService.GetCoursePlanRegistration((object)id);
                if (!response.IsSucceded)
                {
                    // A failed lookup returns the service's message and status code instead of the
                    // form.
                    return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                model = new CoursePlanRegistrationModel();
            }
            // Ajax calls get the form without the layout so it can be shown inside the current
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CoursePlanRegistrationModel model)
        {

            // Invalid input is rejected as JSON before the service is called.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }

            try
            {

                var response = await _apiService.AddCoursePlanRegistration(model);

                // The hub is notified only after a successful add. Rejected or failed saves send
                // no notification.
                if (response.IsSucceded)
                    StartWorkFlowHub();

                return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                // The exception is logged and execution falls through to the generic error JSON
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Sql, "Save Course Plan Registration Error");

            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                var response = await _apiService.RemoveCoursePlanRegistration((object)id);

                // Success confirms that the registration was cancelled. A service failure returns
                // its own message and status code.
                return response.IsSucceded ? Json(new { Success = true, Message = CoursePlanRes.RegistrationForTheCourseHasBeenCancelledMsg })
                                           : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and fall through to the cancellation-failed message below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Sql, "Delete Course Plan Registration Error");

            }

            return Json(new { Success = false, Message = CoursePlanRes.FailedToCancelRegistrationForTheCourseMsg });
        }

        public async Task<ActionResult> GetCourseCategories()
        {
            // Returns the service's course plan registrations list as JSON. GET is allowed.
            var response = await _apiService.GetCoursePlanRegistrationsList();
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
        }

        public async Task<ActionResult> CoursePlanDetails(int? CoursePlanCode, int employeeCodeRegistration)
        {
            try
            {
                // If loading fails, the caller gets an error JSON object instead of the view.
                var model = await CoursePlanDetailsModel(CoursePlanCode, employeeCodeRegistration);
                return View(model);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Sql, "Course Plan  Details View Registration Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        public async Task<ActionResult> CoursePlanDetailsPartialView(int? CoursePlanCode, int employeeCodeRegistration)
        {

            try
            {
                var model = await CoursePlanDetailsModel(CoursePlanCode, employeeCodeRegistration);
                // The partial is rendered to a string and sent in Message so the client can insert
                // the HTML itself.
                var viewAsString = this.RenderRazorViewToString("_CoursePlanDetails", model);
                return Json(new { Success = true, Message = viewAsString });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Sql, "Course Plan CoursePlan Details PartialView Registration Error");

            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region Helper

        public List<LookupModel> GetCourseLevel()
        {
            var list = new List<LookupModel>();
            // The maximum level comes from configuration. Convert.ToInt32 throws on a non-numeric
            // value, Enumerable.Range throws on a negative one, and 0 gives an empty list. For
            // example, a value of 3 yields codes 1, 2, 3 named "1", "2", "3".
            var TRNGMaximumCourseLevel = CommonHelper.GetConfigParameter("TRNGMaximumCourseLevel");
            var count = Convert.ToInt32(TRNGMaximumCourseLevel.ConfigValue);
            foreach (var item in Enumerable.Range(1, count).ToList())
            {

                list.Add(new LookupModel { LookupCode = item, LookupName = item.ToString() });
            }
            return list;
        }

        /// <summary>
        /// Writes each session's SessionHours in place and then sums them. For example, sessions
        /// 09:00–11:00 and 13:00–14:30 give 2:00 + 1:30 = 3:30. An empty list gives TimeSpan.Zero,
        /// and a session whose ToTime is before its FromTime makes the total smaller.
        /// </summary>
        private TimeSpan DurationCourse(List<CoursePlanSessionModel> coursePlanSessionModel)
        {
            foreach (var item in coursePlanSessionModel)
            {
                item.SessionHours = item.ToTime - item.FromTime;
            }

            return coursePlanSessionModel.Select(x => x.SessionHours).Aggregate(TimeSpan.Zero, (subtotal, t) => subtotal.Add(t));

        }
        private string GetLanguagesById(int LanguageCode)
        {
            var _repoLook = new LookupRepository(ConnectionString, CurrentLanguage);
            // Picks the Arabic name when the UI language is Arabic and the English name otherwise.
            // An unknown code returns null.
            return _repoLook.GetLanguages().Where(p => p.LookupCode == LanguageCode).Select(x => (CurrentLanguage == Languages.Arabic) ? x.LookupNameAr : x.LookupName).FirstOrDefault();
        }

        public async Task<CoursePlanRegistrationModel> CoursePlanDetailsModel(int? CoursePlanCode, int employeeCodeRegistration)
        {
            // A null plan code is sent to the service as 0. Response is used without a check, so a
            // null result throws below when a plan code was given.
            var serviceResult = await _apiService.GetCoursePlanRegistrationByEmployeeCode(CoursePlanCode.GetValueOrDefault(), employeeCodeRegistration);
            var model = serviceResult.Response;
            // Language name and duration are filled in only when a plan code was supplied.
            // Otherwise the service's model is returned as is.
            if (CoursePlanCode != null)
            {

                var _employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                // Employee details supply the code, section, position and level compared in the
                // checks below.
                var employeeInfo = _employeeRepository.GetEmployeeInfo(employeeCodeRegistration);
                var ClientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                var branchCode = CurrentUser.SelectedBranchId;
                var branchName = CurrentUser.SelectedBranch.Name;
                model.CoursePlan.LanguageName = GetLanguagesById(model.CoursePlan.LanguageCode);
                model.CoursePlan.DurationCourse = DurationCourse(model.CoursePlan.CoursePlanSessions);

                // An active plan open to the whole company returns the enriched model at once.
                if (model.CoursePlan.Status == Convert.ToByte(CodeMasterStatus.Active) && model.CoursePlan.IsForAllCompany)
                    return model;

                // For an employee-dependent active plan, the employee must appear in the plan's
                // employee list for this branch to return.
                if (model.CoursePlan.Status == Convert.ToByte(CodeMasterStatus.Active) && model.CoursePlan.IsDependOnEmployee &&
                                        model.CoursePlan.CoursePlanEmployees.Exists(x => x.EmployeeCode == employeeInfo.EmployeeCode) == true)
                    return model;

                else if (model.CoursePlan.Status == Convert.ToByte(CodeMasterStatus.Active) && !model.CoursePlan.IsDependOnEmployee)
                {

                    // For active plans not tied to employees, the employee matches when the
                    // section matches or the plan lists the employee's position or level. Position
                    // and level are checked for each section entry.
                    model.CoursePlan.CoursePlanSections.Exists(x =>
                    {
                        if (x.SectionCode == employeeInfo.SectionCode)
                            return true;
                        else if (model.CoursePlan.CoursePlanPositions.Exists(a => a.PositionCode == employeeInfo.PositionCode))
                            return true;
                        else if (model.CoursePlan.CoursePlanLevels.Exists(a => a.LevelCode == employeeInfo.LevelCode))
                            return true;
                        else
                            return false;


                    });
                    return model;

                }

                else
                    return model;

            }
            else
                return model;



        }
        #endregion

        #region EmployeeRegistrationForOthers

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult IndexRegistrationForOthers()
        {
            return View();
        }
        /// <summary>
        /// The eligible-employee list is scoped by the current user's code and returned as JSON.
        /// GET is allowed.
        /// </summary>
        public async Task<ActionResult> GetCoursePlanAllowedToRegisterEmployees(int coursePlanCode)
        {
            var response = await _apiService.GetCoursePlanAllowedToRegisterEmployees(coursePlanCode, CurrentUser.UserCode);
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
        }
        public async Task<ActionResult> CoursePlanAllowedToRegisterEmployees_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode)
        {
            // A missing or zero plan code returns a null result, so the grid gets no data.
            if (coursePlanCode == 0 || coursePlanCode == null)
                return null;
            var employeesInfo = await _apiService.GetCoursePlanAllowedToRegisterEmployees(coursePlanCode.GetValueOrDefault(), CurrentUser.UserCode);
            // Kendo applies the grid's paging, sorting and filtering to the in-memory list
            // returned by the service.
            return Json(employeesInfo.Response.ToDataSourceResult(request)
                                     , JsonRequestBehavior.AllowGet);
        }
        #endregion

        protected void StartWorkFlowHub()
        {
            // Calls the static hub method that pushes training notifications to connected clients.
            TrainingHub.GetTrainingNotifications();
        }
    }
}
