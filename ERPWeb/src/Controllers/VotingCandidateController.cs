/*
 * Lets the current user vote for candidates and stores the votes through
 * VotingCandidateRepository. Index checks the view privilege and passes the months and the
 * repository's CheckVotingSetting result to the view. VotingCandidate_Read lists candidate details
 * for the caller only, and Save hands the whole submitted list to AddRange. With data auditing on,
 * Save reads the user's votes before the write, and LogDataSave reads them after it and records
 * them as deletes and inserts.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;

namespace ERPWeb.Controllers
{
    public class VotingCandidateController : BaseController
    {

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)CommonPrivileges.ViewVotingCandidate))
            {
                return View(UnAuthorized);
            }
            ViewBag.Months = CommonHelper.GetMonths();
            VotingCandidateRepository repo = new VotingCandidateRepository(ConnectionString, CurrentLanguage);
            ViewBag.VotingSetting = repo.CheckVotingSetting();
            return View();
        }
        public ActionResult VotingCandidate_Read([DataSourceRequest] DataSourceRequest request, IdealEmployeeSearch searchModel)
        {
            var repo = new VotingCandidateRepository(ConnectionString, CurrentLanguage);
            // SrchUserId is overwritten with the signed-in user, so a value sent by the client
            // never widens the search.
            searchModel.SrchUserId = CurrentUser.UserCode;
            return Json(repo.GetVotingCandidateDetails(searchModel).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        [JsonFilter(Param = "votingCandidateLst", JsonDataType = typeof(List<VotingCandidateModel>))]
        public ActionResult Save(List<VotingCandidateModel> votingCandidateLst)
        {
            if (!CheckAuthorization((int)CommonPrivileges.SaveVotingCandidate))
            {
                return View(UnAuthorized);
            }

            var repo = new VotingCandidateRepository(ConnectionString, CurrentLanguage);
            List<VotingCandidateModel> oldEntityLst = null;
            // The user's existing votes are read before AddRange so they can be logged as the
            // state that was replaced; this read sits outside the try.
            if (AppSettings.AuditingDataEnabled)
                oldEntityLst = repo.GetVotingCandidatesByUser(CurrentUser.UserCode);
            try
            {
                // The whole list is saved under the current user, and the OperationResult set by
                // this call decides the response.
                repo.AddRange(votingCandidateLst, CurrentUser.UserCode);
                bool li;
                string msg;
                if (repo.OperationResult > 0)
                {
                    li = true;
                    msg = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(oldEntityLst);

                }
                else
                {
                    li = false;
                    msg = ValidationMessageRes.SaveFailed;
                }

                return Json(new G<bool, string>(IsSucceeded: li, Msg: msg));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Voting Candidate Error");

            }
            return Json(new G<bool, string>(IsSucceeded: false, Msg: ValidationMessageRes.GeneralError));
        }
        /// <summary>
        /// Unlike the vote setting log, the new list is read here on the request thread; only
        /// building and writing the log run on the background thread.
        /// </summary>
        private void LogDataSave(List<VotingCandidateModel> oldEntityLst)
        {
            var currentUserCode = CurrentUser.UserCode;
            var request = HttpContext.Request;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var repo = new VotingCandidateRepository(connectionString, CurrentLanguage);

            var newEntityLst = repo.GetVotingCandidatesByUser(CurrentUser.UserCode);
            var thread = new System.Threading.Thread((t) =>
            {
                var logLst = new List<LoggingModel>();

                // Every earlier vote is logged as a Delete and every current vote as an Insert, so
                // a vote kept unchanged is recorded twice. For example, 2 old and 3 new votes give
                // 5 log rows.
                foreach (var entity in oldEntityLst)
                {
                    logLst.Add(new LoggingModel
                    {
                        OldEntity = entity,
                        NewEntity = null,
                        Remarks = "Removing  Voting Candidate",
                        RemarksAr = "حذف التصويت للمرشح ",
                        AuditType = AuditTypes.Delete
                    });
                }
                foreach (var entity in newEntityLst)
                {
                    logLst.Add(new LoggingModel
                    {
                        OldEntity = null,
                        NewEntity = entity,
                        Remarks = "Save  Voting Candidate",
                        RemarksAr = "إضافة التصويت للمرشح ",
                        AuditType = AuditTypes.Insert
                    });
                }
                // All rows go into a single LogAsync call under the MenuVotingCandidate menu.
                LogAsync(request, currentUserCode, SystemMenus.MenuVotingCandidate, logLst, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

    }
}
