/*
 * Serves the position (job) screens and their conditions from IApiBasicDataService. The grid read,
 * the edit dialog and the two lookups each make one service call. Each then answers with JSON, a
 * partial view, or the service's message through ResponseFailedMessage using the PositionRes
 * resources. The condition part opens a dialog for one condition, lists a position's conditions
 * filtered by category, and saves the edited condition list. Both the read and the save send the
 * selected category ids as one comma-joined string. Only the condition actions check a privilege
 * in code, through CheckAuthorization.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.Personal;
using PositionModel = Models.BasicData.PositionModel;
using Models.BasicData.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class PositionController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiBasicDataService _apiBasicDataService;

        public PositionController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
        }

        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> Job_Read([DataSourceRequest] DataSourceRequest request)
        {
            var jobs = await _apiBasicDataService.GetPosition();

            return (jobs.IsSucceded) ?
                Json(jobs.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet) :
                ResponseFailedMessage<PositionRes>(jobs.Message, jobs.StatusCode);
        }

        public async Task<ActionResult> Edit(string id)
        {
            // The id is a string position code, passed as is; a failed load returns the service's
            // message instead of the dialog.
            var position = await _apiBasicDataService.GetPosition(id);

            return (position.IsSucceded) ?
                    PartialView(position.Response) :
                    ResponseFailedMessage<PositionRes>(position.Message, position.StatusCode);
        }

        [HttpPost]
        public async Task<ActionResult> Edit(PositionModel model)
        {
            try
            {
                // The model's own PositionCode picks the record to update. Success is reported
                // under the isSucceeded and message keys, which differ from the success and
                // Message keys of the guest and religion screens.
                var createEditPosition = await _apiBasicDataService.EditPosition(model, model.PositionCode);

                return (createEditPosition.IsSucceded) ?
                    Json(new { isSucceeded = true, message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<PositionRes>(createEditPosition.Message, createEditPosition.StatusCode);
            }

            catch (Exception ex)
            {
                // Only logged; the general error reply below is sent instead.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Position Error");
            }
            return Json(new { isSucceeded = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Browsers may keep this response for 60 seconds. A position added in that time can be
        /// missing from the list until the cached copy expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetJobsByCategory(int jobCategoryCode)
        {
            var jobsByCategory = await _apiBasicDataService.GetJobsByCategory(jobCategoryCode);

            if(!jobsByCategory.IsSucceded)
                return ResponseFailedMessage<PositionRes>(jobsByCategory.Message, jobsByCategory.StatusCode);

            // Each position is cut down to its code and its two names before being sent.
            List<PositionModel> jobs = jobsByCategory.Response.Select(p => new PositionModel
            {
                PositionCode = p.PositionCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name
            }).ToList();

            return Json(jobs, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetJobs()
        {
            // Reads the same full list as Job_Read, but returns it unpaged and trimmed for a
            // dropdown.
            var jobs = await _apiBasicDataService.GetPosition();

            if (!jobs.IsSucceded)
                return ResponseFailedMessage<PositionRes>(jobs.Message, jobs.StatusCode);

            List<PositionModel> jobsList = jobs.Response.Select(p => new PositionModel
            {
                PositionCode = p.PositionCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name

            }).ToList();

            return Json(jobsList, JsonRequestBehavior.AllowGet);
        }

        #region PositionCondition

        /// <summary>
        /// SaveJobCondition view
        /// </summary>
        public async Task<ActionResult> SaveJobCondition(int? id)
        {

            // Without the JobConditionSave privilege, the UnAuthorized view is returned instead of
            // the dialog.
            if (!CheckAuthorization((int)RecruitmentPrivileges.JobConditionSave))
                return View(UnAuthorized);

            ConditionModel model;
            // An id loads the existing condition and stops with the service's message if that
            // fails; no id gives an empty ConditionModel for a new condition.
            if (id.HasValue)
            {
                var job = await _apiBasicDataService.GetCondition(id);
                if (!job.IsSucceded)
                    return ResponseFailedMessage<PositionRes>(job.Message, job.StatusCode);

                model = job.Response;
            }
            else
                model = new ConditionModel();
            {
                // This braced block is not part of the else. It runs on both paths once model is
                // set, giving AJAX calls the partial view and other requests the full view.
                if (Request.IsAjaxRequest())
                    return PartialView(model);

                return View(model);
            }
        }

        public async Task<ActionResult> JobConditionGrid_Read([DataSourceRequest] DataSourceRequest request, string positionCode, List<int> conditionCategoryIdz)
        {
            string conditionCategoryIds = null;
            // A null list leaves the filter null, so the service gets no category filter; a list
            // such as 4 and 9 becomes "4,9".
            if (conditionCategoryIdz != null)
            {
                conditionCategoryIds = String.Join(",", conditionCategoryIdz);
            }

            var jobCondition = await _apiBasicDataService.GetPositionCondition(positionCode, conditionCategoryIds);

            return (jobCondition.IsSucceded) ?
                Json(jobCondition.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet) :
                ResponseFailedMessage<PositionRes>(jobCondition.Message, jobCondition.StatusCode);
        }

        public async Task<ActionResult> JobCondition(string id)
        {
            // The position's categories are reduced to code and both names. They are handed to the
            // partial view through ViewBag, together with the position code it needs for later
            // reads and saves.
            var ConditionCategory = await _apiBasicDataService.GetAllConditionCategoryByPositionCode(id);
            List<ConditionCategoryModel> ConditionCategoryy = ConditionCategory.Response.Select(p => new ConditionCategoryModel
            {
                ConditioncategoryCode = p.ConditioncategoryCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name
            }).ToList();

            ViewBag.ConditionCategories = ConditionCategoryy;
            ViewBag.PositionCod = id;
            return PartialView();
        }

        [HttpPost]
        [JsonFilter(Param = "lstPositionCondition", JsonDataType = typeof(List<PositionConditionModel>))]
        public async Task<ActionResult> SaveJobCondition(List<PositionConditionModel> lstPositionCondition, List<int> conditionCategoryIdz)
        {
            if (!CheckAuthorization((int)RecruitmentPrivileges.JobConditionSave))
                return View(UnAuthorized);

            try
            {
                // Joined the same way as in the grid read: 2 and 5 are sent as "2,5", and no
                // selection is sent as null.
                var conditionCategoryIds = conditionCategoryIdz != null ? String.Join(",", conditionCategoryIdz) : null;
                var saveResult = await _apiBasicDataService.SavePositionCondition(lstPositionCondition, conditionCategoryIds);

                // The outcome is chosen from the Response text. The two known success strings each
                // give their own message, and any other value, null included, is reported as a
                // failed save.
                switch (saveResult.Response)
                {
                    case "SaveSuccess":
                        {
                            return Json(new { isSucceeded = true, message = PositionRes.SaveSuccess });
                        }
                    case "SaveSuccessWithDeletedItemRelatedData":
                        {
                            return Json(new { isSucceeded = true, message = PositionRes.SaveSuccessWithDeletedItemRelatedData });
                        }
                    default:
                        return Json(new { isSucceeded = false, message = ValidationMessageRes.SaveFailed });
                }



            }
            catch (Exception ex)
            {
                // Only logged; the failed-save reply below follows.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Position Condition Error");
            }
            return Json(new { isSucceeded = false, message = ValidationMessageRes.SaveFailed });
        }
        #endregion



    }
}
