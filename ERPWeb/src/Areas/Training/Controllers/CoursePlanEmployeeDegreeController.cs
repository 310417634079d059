/*
 * Lists, grades, saves and deletes employee marks for one course plan through the training API
 * service. The read action fetches every mark for a plan, fills Percentage and Grade for each
 * non-zero mark, then lets Kendo page and sort the full list in memory. Save checks each mark
 * against its MaxDegree before sending the whole batch, so one bad entry blocks them all. Read
 * returns null when no plan is chosen or the API reports failure.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Budget.Resources;
using Models.Training;
using Models.Training.Resources;
using ERPWeb.Areas.Training.IServices;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    public class CoursePlanEmployeeDegreeController : BaseController
    {
        private readonly IApiTrainingService _apiTrService;
        public CoursePlanEmployeeDegreeController(IApiTrainingService apiTrService)
        {
            _apiTrService = apiTrService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CoursePlanEmployeeDegree_Read([DataSourceRequest] DataSourceRequest request, SearchCoursePlanEmployeeDegreeModel search)
        {
            // Without a course plan there is nothing to list, so the action returns null, which
            // MVC sends as an empty response.
            if (!search.CoursePlanCode.HasValue)
                return null;

            WebApiResponse<IList<CoursePlanEmployeeDegreeModel>> pagingResponse = await _apiTrService.CoursePlanEmployeeDegree(search);
            if (!pagingResponse.IsSucceded)
                return null;

            // ToList copies the list but not its items. The models are classes, since their
            // properties are assigned through the foreach variable, so the grades written here are
            // visible through pagingResponse.Response.
            CalculateGrades(pagingResponse.Response.ToList());

            // ToDataSourceResult applies the grid's paging, sorting and filtering to the full list
            // on the web server.
            return Json(pagingResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Marks equal to 0 are skipped and keep whatever Percentage and Grade the API returned;
        /// every other mark gets both recomputed.
        /// </summary>
        private static void CalculateGrades(List<CoursePlanEmployeeDegreeModel> coursePlanEmployeeDegree)
        {
            foreach (var item in coursePlanEmployeeDegree)
            {
                if (item.Degree != 0)
                {
                    // Percentage is Degree divided by the course plan's MaxDegree and scaled to
                    // 100; a missing MaxDegree is read as 0.
                    item.Percentage = (item.Degree / item.CoursePlan.MaxDegree.GetValueOrDefault()) * 100;
                    item.Grade = GetGrade(item.Percentage);
                }
            }
        }

        /// <summary>
        /// Bands are tested from the top down, so a percentage gets the first band whose lower
        /// bound it reaches. For example, 87 fails the 95 and 90 tests and passes 85, giving the +B
        /// label. Anything below 60, negatives included, gets F.
        /// </summary>
        private static string GetGrade(double percentage)
        {
            if (percentage >= 95)
                return TrainingCommonRes.ExcellentHighLabel + " +A";
            if (percentage >= 90)
                return TrainingCommonRes.ExcellentLabel + " A";
            if (percentage >= 85)
                return TrainingCommonRes.VeryGoodhighLabel + " +B";
            if (percentage >= 80)
                return TrainingCommonRes.VeryGoodhighLabel + " B";
            if (percentage >= 75)
                return TrainingCommonRes.GoodHighLabel + " +C";
            if (percentage >= 70)
                return TrainingCommonRes.GoodHighLabel + "  C";
            if (percentage >= 65)
                return TrainingCommonRes.AcceptableHighLabel + " +D";
            if (percentage >= 60)
                return TrainingCommonRes.AcceptableLabel + " D";
            return TrainingCommonRes.FailedLabel + " F";
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "coursePlanEmployeeDegreeList", JsonDataType = typeof(List<CoursePlanEmployeeDegreeModel>))]
        public async Task<ActionResult> Save(List<CoursePlanEmployeeDegreeModel> coursePlanEmployeeDegreeList)
        {
            try
            {
                // Every row is checked before any API call. The first mark above its MaxDegree or
                // below 0 returns a message built from that mark, the maximum and the employee
                // code, and nothing is saved. With a maximum of 20, a mark of 25 is rejected,
                // while 0 and 20 both pass.
                foreach (CoursePlanEmployeeDegreeModel coursePlanEmployeeDegreeModel in coursePlanEmployeeDegreeList)
                {
                    if (coursePlanEmployeeDegreeModel.Degree > coursePlanEmployeeDegreeModel.MaxDegree || coursePlanEmployeeDegreeModel.Degree < 0)
                    {
                        return Json(new { success = false, message = string.Format(CoursePlanRes.GradeEnteredGreaterMaximum, coursePlanEmployeeDegreeModel.Degree, coursePlanEmployeeDegreeModel.MaxDegree, coursePlanEmployeeDegreeModel.EmployeeCode) });
                    }
                }
                // The whole list is sent in one call only after all rows have passed the range
                // check.
                var response = await _apiTrService.AddCoursePlanEmployeeGrades(coursePlanEmployeeDegreeList);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and answered with the general error message below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Save Course Plan Employee Grades Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Removes one mark record by its id.
                var response = await _apiTrService.RemoveCoursePlanEmployeeDegree(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Delete Course Plan Employee Degree Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
    }
}
