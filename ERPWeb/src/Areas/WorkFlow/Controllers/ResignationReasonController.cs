/*
 * Serves the resignation-reason setup screen, with every read and write going through the injected
 * IApiWorkFlowService. Index and the grid read need the reason access privilege, and Edit needs
 * the reason edit privilege. The grid read feeds the back-end list to Kendo's ToDataSourceResult,
 * and Edit posts the whole edited grid list back. Edit answers with a success flag and a localized
 * message, and a thrown exception is logged and reported as a general error. Two lookup actions
 * return reasons for dropdowns, and the browser may cache each of them for 60 seconds.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ResignationReasonController : ERPWeb.Controllers.BaseController    
    {
        /// <summary>
        /// Set once by the constructor and never replaced, so every action calls the same service
        /// instance.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;

        public ResignationReasonController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;

        }

        #region View
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.ResignationRequestReasonAccess })]
        public ActionResult Index()
        {

            return View();
        }
        #endregion


        /// <summary>
        /// Only the access privilege guards this read, so users who can open the screen can also
        /// load the grid data.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.ResignationRequestReasonAccess })]
        public async System.Threading.Tasks.Task<ActionResult> ResignationReason_Read([DataSourceRequest]DataSourceRequest request)
        {
            var apiRes = await _apiWfService.GetResignationReasonList();
            // A null Response is replaced by an empty list, so ToDataSourceResult always receives
            // a collection and the grid shows no rows instead of failing.
            var resignationReasonList = apiRes.Response;
            if (resignationReasonList == null)
            {
                resignationReasonList = new List<ResignationReasonModel>();
            }

            return Json(resignationReasonList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #region Edit

        /// <summary>
        /// JsonFilter reads the request JSON into the parameter named resignationReasonList, so the
        /// client must post under that exact name.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.ResignationRequestReasonEdit })]
        [HttpPost]
        [JsonFilter(Param = "resignationReasonList", JsonDataType = typeof(List<ResignationReasonModel>))]
        public async System.Threading.Tasks.Task<ActionResult> Edit(List<ResignationReasonModel> resignationReasonList)
        {
            try
            {
                WebApiResponse<List<ResignationReasonModel>> apiRes = await _apiWfService.EditResignationReason(resignationReasonList);
                var response = apiRes.Response;
                // Only IsSucceded decides the outcome. The Response payload returned by the save
                // is not sent back to the client.
                var saveSucceeded = apiRes.IsSucceded;
                string responseText;

                if (saveSucceeded)
                {
                    saveSucceeded = true;
                    responseText = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    saveSucceeded = false;
                    responseText = ValidationMessageRes.SaveFailed;
                }

                // The reply carries success and responseText, the two keys the grid script reads
                // after a save.
                return Json(new {success = saveSucceeded, responseText });

            }
            catch (Exception exp)
            {
                // A failed call is logged with its full exception text and falls through to the
                // GeneralError reply below, so the client still gets JSON with success false.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.MELVIVEX, "Save Resignation Reason Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region JsonResult

        /// <summary>
        /// The Client location makes the browser cache the result for 60 seconds, so an edit made
        /// in that window may not appear in this dropdown until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async System.Threading.Tasks.Task<JsonResult> GetResignationReasons()
        {
            var resignationReeasonList = (await _apiWfService.GetAllResignationReason()).Response;
            return Json(resignationReeasonList, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async System.Threading.Tasks.Task<JsonResult> GetResignationReasonsDifrrentTrack()
        {
            var resignationReeasonList = (await _apiWfService.GetAllResignationReason()).Response;

            // Keeps only reasons whose HaveDifferentTrack equals true and maps each one to
            // LookUpModel, with ResignationCode cast to int as LookUpCode. For example, three
            // reasons of which one has a different track give a one-item list.
            var resignationReeasonList2 =  resignationReeasonList.Where(x=> x.HaveDifferentTrack==true).ToList().Select(x=>new LookUpModel
            {
                LookUpCode= (int)x.ResignationCode,
                Name = x.Name,
                Arabic_Name=x.Arabic_Name
            }).ToList();

            return Json(resignationReeasonList2, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
