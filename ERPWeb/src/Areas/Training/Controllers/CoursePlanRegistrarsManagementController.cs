/*
 * Manages the employees registered on a course plan: a grid of registrations for one plan,
 * registration statistics for a plan, a status change for one registration and cancellation of a
 * registration. Each action calls the training API service once. The grid read returns null on a
 * missing plan code or a failed call, while the other actions pass failures to the base failure
 * helper. The posts also log and absorb exceptions, answering with success and retMsg JSON.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;

using Models.Base;
using Models.Base.Resources;
using Models.Training;
using Models.Training.Resources;

using BLL.Base;

using ERPWeb.Areas.Training.IServices;
using ERPWeb.Common;
using ERPWeb.Controllers;

using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Collections.Generic;

namespace ERPWeb.Areas.Training.Controllers
{
    /// <summary>
    /// CoursePlanRegistrarsManagement
    /// </summary>
    public class CoursePlanRegistrarsManagementController : BaseController
    {
        private readonly IApiTrainingService _apiService;

        #region " --- Constructors --- "

        public CoursePlanRegistrarsManagementController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }

        #endregion

        #region " --- Actions --- "

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        #region " --- GetByCoursePlan_Read --- "

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> GetByCoursePlan_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode)
        {
            // With no plan chosen, null is returned, which MVC runs as an empty result, so the
            // grid gets no data rather than an error. A failed service call below is handled the
            // same way.
            if (!coursePlanCode.HasValue)
            {                
                return null;
            }
            
            WebApiResponse<IList<CoursePlanRegistrationModel>> result = await _apiService.GetByCoursePlan(coursePlanCode.GetValueOrDefault());
            
            if (!result.IsSucceded)
            {                
                return null;
            }

            // The service returns every registration of the plan, and paging, sorting and
            // filtering from the grid request are applied here in memory by ToDataSourceResult.
            // For instance, 45 registrations with page size 20 and page 3 yield the last 5 rows
            // and a Total of 45.
            var schoolsResult = result.Response.ToDataSourceResult(request);

            return Json(schoolsResult, JsonRequestBehavior.AllowGet); ;
        }
        #endregion

        #region " --- GetCoursePlanRegistrationStatistics --- "
        [HttpGet]
        public async Task<ActionResult> GetCoursePlanRegistrationStatistics(int coursePlanCode)
        {
            CoursePlanRegistrationStatisticsModel coursePlanRegistrationStatisticsModel = new CoursePlanRegistrationStatisticsModel();
            var resultResponse = await _apiService.GetCoursePlanRegistrationStatistics(coursePlanCode);
            if (!resultResponse.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
            }
            return Json(resultResponse.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region " --- ChangeCoursePlanRegistrationStatus --- "

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ChangeCoursePlanRegistrationStatus(int employeeCode, int status, int CoursePlanCode, int coursePlanRegistrationCode)
        {
            // The request is rejected only when all three codes are zero. A call with employeeCode
            // 12 and the other two at zero still goes on to the service, and the status value is
            // not checked here.
            if (employeeCode == 0 && coursePlanRegistrationCode == 0 && CoursePlanCode == 0)
            {
                return Json(new { success = false, retMsg = GetModelError() });
            }

            try
            {
                // The service takes a whole registration model, so the four posted values are
                // copied into a new one; all its other fields keep their defaults.
                var model = new CoursePlanRegistrationModel();
                model.EmployeeCode = employeeCode;
                model.RegistrationStatus = status;
                model.CoursePlanCode = CoursePlanCode;
                model.CoursePlanRegistrationCode = coursePlanRegistrationCode;

                WebApiResponse<CoursePlanRegistrationModel> result = await _apiService.ChangeCoursePlanRegistrationStatus(model);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(result.Message, result.StatusCode);
                }
                return Json(new { success = true, retMsg = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "ChangeCoursePlanRegistrationStatus  Course Plan Registrars Management  Error");
            }
            return Json(new { success = false, retMsg = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region " --- DeleteCoursePlanRegistrarsManagement --- "
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> DeleteCoursePlanRegistrarsManagement(int id)
        {
            try
            {
                var result = await _apiService.RemoveCoursePlanRegistration(id);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(result.Message, result.StatusCode);
                }

                // Success reports the course-specific cancellation message rather than the generic
                // delete message used by other controllers.
                return Json(new { success = true, retMsg = CoursePlanRes.RegistrationForTheCourseHasBeenCancelledMsg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Delete Course Plan Registrars Management Error");
            }
            return Json(new { success = false, retMsg = ValidationMessageRes.GeneralError });
        }
        #endregion


        #endregion
    }

}
