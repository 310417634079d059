/*
 * Lists and saves user track notification settings for the workflow module. Both operations go
 * through the injected IApiWorkFlowService. Index fills the view with the security groups returned
 * for the current user. The read action feeds a Kendo grid filtered by optional user and request
 * type, and Save posts the edited list back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Common;
using Models.Base.Resources;
using BLL.Base;
using Models.WorkFlow;
using BLL.Recruitment;
using ERPWeb.Controllers;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Services;
using Models.BasicData;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class UsersTrackNotificationController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// The service arrives by constructor injection, so the dependency resolver must be able to
        /// build IApiWorkFlowService.
        /// </summary>
        public UsersTrackNotificationController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3226 })]
        public ActionResult Index()
        {
            var Repository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Groups = Repository.GetAll(CurrentUser.UserCode);
            return View();
        }
        /// <summary>
        /// Null userId or requestTypeId go to the service as given, and ToDataSourceResult then
        /// pages, sorts and filters the response in memory per the grid request. GET is allowed so
        /// the grid can read with either verb.
        /// </summary>
        public async Task<ActionResult> UsersTrackNotification_Read([DataSourceRequest] DataSourceRequest request, int? userId, int? requestTypeId)
        {
                var data = (await _apiWorkFlowService.GetUsersTrackNotification(userId, requestTypeId)).Response;
                return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3227 })]
        [JsonFilter(Param = "lstUsersTrackNotification", JsonDataType = typeof(List<UserTrackNotificationModel>))]
        public async Task<ActionResult> Save(List<UserTrackNotificationModel> lstUsersTrackNotification)
        {
            try
            {
                // A failed service result goes back through ResponseFailedMessage with the
                // service's own message and status code. Any exception is logged and answered with
                // the general error and isSuccess false.
                var saveResult = await _apiWorkFlowService.SaveUserTrackNotification(lstUsersTrackNotification);
                return saveResult.IsSucceded
                    ? (ActionResult)Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccess })
                    : (ActionResult)ResponseFailedMessage(saveResult.Message, saveResult.StatusCode);
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Exception,
                    "Save  User Track Notification  Error");
            }

            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        
    }
}
