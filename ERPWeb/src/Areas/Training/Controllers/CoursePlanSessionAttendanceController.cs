/*
 * Loads and saves session attendance for course plans through the training API service. The read
 * action is a POST that returns the attendance rows rendered as a partial table, or null when the
 * API reports failure. Save forwards the posted list unchanged, logs any exception and replies
 * with a general error.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using Models.Budget.Resources;
using Models.Training;
using Models.Training.Resources;
using ERPWeb.Areas.Training.IServices;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    public class CoursePlanSessionAttendanceController : BaseController
    {
        private readonly IApiTrainingService _apiTrService;
        public CoursePlanSessionAttendanceController(IApiTrainingService apiTrService)
        {
            _apiTrService = apiTrService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CoursePlanSessionAttendance_Read(SearchCoursePlanSessionAttendanceModel search)
        {
            // The search model goes to the API exactly as posted, and no paging is applied, so the
            // whole matching list is rendered.
            WebApiResponse<IList<CoursePlanSessionAttendanceModel>> pagingResponse = await _apiTrService.GetCoursePlanSessionAttendancesSearch(search);
            if (!pagingResponse.IsSucceded)
                return null;
            // The partial receives the raw list of attendance rows as its model.
            return PartialView("_TabelCoursePlanSessionAttendance", pagingResponse.Response);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "coursePlanSessionAttendanceList", JsonDataType = typeof(List<CoursePlanSessionAttendanceModel>))]
        public async Task<ActionResult> Save(List<CoursePlanSessionAttendanceModel> coursePlanSessionAttendanceList)
        {
            try
            {
                // The list is passed as one batch, and no checks are made on it here.
                var response = await _apiTrService.SaveCoursePlanSessionAttendance(coursePlanSessionAttendanceList);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Save Course Plan Employee attendence   Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
    }
}
