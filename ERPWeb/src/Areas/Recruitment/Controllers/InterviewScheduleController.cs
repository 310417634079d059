/*
 * Serves the recruitment interview-schedule screens: an index page, a paged candidate grid, and an
 * editor that keeps a working list of schedule rows in TempData between requests. Save(id) loads a
 * stage's schedule from the recruitment API, numbers each row and stores the list. The Kendo grid
 * then reads, adds and deletes rows against that stored list through the temp CRUD actions.
 * SavePost sends the whole list back to the API. Save must run first in an editing session,
 * because it is what fills the list the other actions use.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.UI;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Base.Resources;
using Models.Recruitment;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class InterviewScheduleController : BaseController
    {
        #region Declare
        private readonly IApiRecruitmentService _apiRecruitmentService;

        /// <summary>
        /// Working list kept in TempData under the property's own name. Peek reads it without
        /// marking it for removal, so it lasts across the grid's calls; when nothing is stored, the
        /// getter returns a fresh empty list that is not put into TempData.
        /// </summary>
        private List<InterviewScheduleModel> InterviewScheduleList
        {
            get { return (List<InterviewScheduleModel>)(TempData.Peek(nameof(InterviewScheduleList)) ?? new List<InterviewScheduleModel>()); }
            set { TempData[nameof(InterviewScheduleList)] = value; }
        }
        #endregion

        public InterviewScheduleController(IApiRecruitmentService apiRecruitmentService)
        {
            this._apiRecruitmentService = apiRecruitmentService;
        }

        #region Index
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eERPSecurityPrivilege.PRI_Recruitment_InterviewSchedule_View })]
        public async Task<ActionResult> Index(string SrchApplyForJobCode, string SrchInterviewStageCode)
        {
            ViewBag.RecruitJobCode = string.Empty;
            ViewBag.ForeignerUserCode = string.Empty;

            // The job-application code arrives URL-encrypted: it is decrypted, converted to an int
            // and used to look up the recruit job and the foreign user, and both are passed to the
            // view as strings.
            if (!string.IsNullOrEmpty(SrchApplyForJobCode))
            {
                var applyForJobCodeInt = Convert.ToInt32(EncryptionManager.DecryptUrl(SrchApplyForJobCode));

                var applyForJob = await _apiRecruitmentService.GetApplyForJobById(applyForJobCodeInt);
                ViewBag.RecruitJobCode = applyForJob.Response.RecruitJobCode.ToString();
                ViewBag.ForeignerUserCode = applyForJob.Response.ForeignerUserCode.ToString();
            }

            // Unlike the two values above, InterviewStageCode is not set beforehand, so it stays
            // unset in ViewBag when no stage code is given.
            if (!string.IsNullOrEmpty(SrchInterviewStageCode))
            {
                var interviewStageInt = Convert.ToInt32(EncryptionManager.DecryptUrl(SrchInterviewStageCode));
                ViewBag.InterviewStageCode = interviewStageInt.ToString();
            }

            return View();
        }
        #endregion

        #region CandidatesPool
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eERPSecurityPrivilege.PRI_Recruitment_InterviewSchedule_View })]
        public async Task<ActionResult> GetCandidatesForInterviewSchedule([DataSourceRequest] DataSourceRequest request, CandidateApplyingStagesSearch search)
        {
            // The user code is always overwritten with the signed-in user's code, so any value
            // sent by the client is ignored.
            search.StrUserCode = CurrentUser.UserCode.ToString();
            // Kendo's paging, sorting and filtering are converted into the API's paging request,
            // and the paged result is returned as grid JSON.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiRecruitmentService.GetCandidatesForInterviewSchedule(search);

            return GetJsonResultFromResponsePagingResult(response);
        }

        #endregion


        #region Save

        [HttpGet, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eERPSecurityPrivilege.PRI_Recruitment_InterviewSchedule_Save })]
        public async Task<ActionResult> Save(int id)
        {
            // Clears any list left over from an earlier edit before the schedule is loaded.
            InterviewScheduleList = new List<InterviewScheduleModel>();

            //LoadInterviewScheduleById
            var dataModel = (await _apiRecruitmentService.GetInterviewScheduleResult(id)).Response;

            // When the API has no schedule for this id, an empty model is used, so the editor
            // opens with no rows.
            if (dataModel == null)
            {
                dataModel = new InterviewScheduleViewDataModel();
                dataModel.InterviewScheduleList = new List<InterviewScheduleModel>();
            }

            // Rows get keys numbered from 1 in list order, for example three loaded rows get 1, 2
            // and 3; the delete action finds rows by these keys.
            InterviewScheduleList = dataModel.InterviewScheduleList
                .Select((item, index) => { item.Key = index + 1; return item; }).ToList();

            if (Request.IsAjaxRequest())
                return PartialView(dataModel);

            return View(dataModel);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eERPSecurityPrivilege.PRI_Recruitment_InterviewSchedule_Save })]
        public async Task<ActionResult> SavePost(int jobApplyingStageCode)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });
            try
            {
                // Every row is stamped with the posted stage code just before sending, so rows
                // added in the grid need not carry it.
                InterviewScheduleList.ForEach(p => p.JobApplyingStageCode = jobApplyingStageCode);

                await _apiRecruitmentService.SaveInterviewSchedule(InterviewScheduleList);
                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // Failures are logged and the client receives only the general error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error,
                    "Save Interview Schedule Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Temp CRUD

        public ActionResult InterviewSchedule_TempRead([DataSourceRequest] DataSourceRequest request)
        {
            var data = InterviewScheduleList;
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult AddInterviewScheduleRow(InterviewScheduleModel interviewSchedule)
        {
            try
            {
                // The new key is the highest existing key plus one, not the row count. For
                // example, with keys 1 and 3 left after a delete, the new row gets 4, so keys are
                // never reused.
                var newKey = InterviewScheduleList.Any()
                    ? InterviewScheduleList.Max(p => p.Key.GetValueOrDefault())
                    : 0;

                interviewSchedule.Key = newKey + 1;

                InterviewScheduleList.Add(interviewSchedule);

                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error,
                    "Add Interview Schedule Row error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public ActionResult DeleteInterviewScheduleRow(int key)
        {
            try
            {
                var listView = InterviewScheduleList;
                // When no row has this key, itemToRemove is null and the list does not change, yet
                // success is still reported.
                var itemToRemove = listView.FirstOrDefault(p => p.Key == key);

                listView.Remove(itemToRemove);

                // Assigning the list back writes it to TempData again, which keeps it available
                // for the next request.
                InterviewScheduleList = listView;

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error,
                    "Delete Interview Schedule Row error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion
    }
}
