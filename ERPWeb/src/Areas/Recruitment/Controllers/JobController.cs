/*
 * Backs the recruitment job screens: a paged job grid, job editing, a cached job list, and the
 * conditions attached to each position. Job data goes through the injected recruitment API
 * service, while condition data is read and saved directly through ConditionRepository and
 * ConditionCategoryRepository using the base controller's connection string and current language.
 * Access to several actions is gated by numeric privilege IDs in the permission attribute. Results
 * come back as JSON objects with a data flag and a message, or as partial views.
 */
using BLL.Base;
using BLL.Common;
using BLL.Recruitment.Services;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.BasicData.Resources;
using Models.Common;
using Models.Recruitment;
using Models.Recruitment.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class JobController : BaseController
    {
        /// <summary>
        /// Assigned from the second constructor argument and used by every job action.
        /// </summary>
        private readonly IApiRecruitmentService _recruitmentService;
        public JobController(IJobService jobService, IApiRecruitmentService apiRecruitmentService)
        {
            _recruitmentService = apiRecruitmentService;
        }
        // GET: Job
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5009 })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> Job_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null result is swapped for an empty paging result so the grid always receives a
            // valid data set.
            var objData = (await _recruitmentService.GetAllPositionsearch(search)).Response;
            objData = objData ?? new PagingResult<JobModel>();
            return Json(ConvertPagingResultToDataSourceResult<JobModel>(objData), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5010 })]
        public async Task<ActionResult> Edit(string id)
        {
            // The service's Response is handed to the partial view as is.
            var objData = (await _recruitmentService.GetPositionById(id)).Response;
            return PartialView(objData);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5117 })]
        public async Task<ActionResult> Edit(JobModel model)
        {
            try
            {
                // Exceptions are logged and reduced to the general error message; a service
                // failure returns its message and status code.
                var response = await _recruitmentService.EditPosition(model);
                return response.IsSucceded ? Json(new { data = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Edit Job Error");
                return Json(new { data = false, message = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// The browser may reuse this list for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetJobs()
        {
            var response = await _recruitmentService.GetAllJobsList();
            // On failure the same JSON call returns the service message instead of the list, so
            // callers must tell the two shapes apart.
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet)
                : Json(response.Message, JsonRequestBehavior.AllowGet);
        }

        public ActionResult JobConditionGrid_Read([DataSourceRequest] DataSourceRequest request, string positionCode)
        {
            var lstPageRepPositions = new ConditionRepository(ConnectionString, CurrentLanguage).GetPositionConditionToJob(positionCode);
            // ToDataSourceResult applies the grid's paging, sorting and filtering in memory to the
            // list the repository returns.
            return Json(lstPageRepPositions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public ActionResult JobCondition(string id)
        {
            // Finds the condition category codes linked to the position, then loads only those
            // categories for the view.
            var categoryCodes = new ConditionRepository(ConnectionString, CurrentLanguage).GetConditionCategoryForPosition(id);
            var lstConditionCategories = new ConditionCategoryRepository(ConnectionString, CurrentLanguage).GetByConditionCategoryIdz(categoryCodes);
            ViewBag.ConditionCategories = lstConditionCategories;
            // The view reads these ViewBag keys by name, so renaming them means changing the view
            // as well.
            ViewBag.PositionCod = id;


            return PartialView();
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5117 })]
        [JsonFilter(Param = "lstPositionCondition", JsonDataType = typeof(List<PositionConditionModel>))]
        public ActionResult SaveJobCondition(List<PositionConditionModel> lstPositionCondition)
        {

            var positionRepository = new ConditionRepository(ConnectionString, CurrentLanguage);
            // A successful save that changed data returns the message saying related data for
            // deleted items was removed.
            if (positionRepository.SavePositionCondition(lstPositionCondition) &&
                positionRepository.OperationResult != OperationResultType.NoChanges)
                return Json(new { data = true, message = JobRes.SaveSuccessWithDeletedItemRelatedData });

            // This path applies when the save call returned false but the repository still reports
            // changes; it answers with a plain success.
            if (positionRepository.OperationResult != OperationResultType.NoChanges)
                return Json(new { data = true, message = ValidationMessageRes.SaveSuccess });

            // Only when the repository reports no changes is the save reported as failed.
            return Json(new { data = false, message = ValidationMessageRes.SaveFailed });
        }



    }
}
