using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Models.Base;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using System.Threading.Tasks;
using Models.AdminComm;
using DALTATO.Integration.Dto;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

namespace ERPWeb.Areas.AdminComm.Controllers
{ 
    public class UserAdminTemplatePrivilegeController : BaseController
    {
        #region Private Properties
        /// <summary>
        /// Privte object property for template user Privilege.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for  UserAdminTemplatePrivilegeController class.
        /// </summary>
        /// <param name="adminCommService">represent adminComm service.</param>
        public UserAdminTemplatePrivilegeController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        #endregion

        #region public Actions

        #region UserAdminTemplatePrivilege


        /// <summary>
        /// The return value for Index that Shown informaion about UserAdminTemplatePrivilege
        /// </summary>
        /// <returns>
        /// Returns the view
        /// </returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.UserAdminTemplatePrivilege })]
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AdminCommPrivileges.UserAdminTemplatePrivilege))
            {
                return View(UnAuthorized);
            }


            var _groupRepository = new BLL.Common.SecurityGroupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Groups = _groupRepository.GetAll();
            return View();
        }




        /// <summary>
        /// Calls method to get User Transaction Content
        /// </summary>
        ///<param name="request">represent data source result.</param>
        ///<param name="groupId">represent groups id.</param>
        /// <returns>returns the list of SecurityUserTransactionContentModel</returns>
        public async Task<ActionResult> SecurityUserTransactionContent_Read([DataSourceRequest] DataSourceRequest request, int groupId, int? userId)
        {
            var dt = (await _apiService.GetUserTransactionContent(groupId, userId)).Response ?? new List<SecurityUserTemplateModel>();
            return Json(dt.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Calls method to get %User Replay% Content
        /// </summary>
        ///<param name="request">represent data source result.</param>
        ///<param name="groupId">represent groups id.</param>
        /// <returns>returns the list of SecurityUserTransactionContentModel</returns>
        public async Task<ActionResult> SecurityUserTransactionReplyContent_Read([DataSourceRequest] DataSourceRequest request, int groupId, int? userId)
        {
            var dt = (await _apiService.GetUserReplayContent(groupId, userId)).Response ?? new List<SecurityUserTemplateModel>();
            return Json(dt.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Calls method to SaveUserAdminTemplatePrivilege
        /// </summary>               
        /// <param name="groupId">represent groups id.</param>
        /// <param name="userId">represent user id.</param> 
        /// <param name="userEmailTemplateLst">represent details of user email templates.</param> 
        /// <returns> returns status of the seved privilege</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.UserAdminTemplatePrivilege })]
        public async Task<ActionResult> SaveUserAdminTemplatePrivilege(int groupId, int? userId,  List<SecurityUserTemplateModel> userEmailTemplateLst)
        {
            try
            {
                var model = new UserAdminTemplatePrivilegeSearchModel()
                {
                    GroupId=groupId,UserId=userId, UserEmailTemplateLst=userEmailTemplateLst,
                };

                var response = await _apiService.SaveUserAdminTemplatePrivilege(model);
                return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save User Email Template Privilege Error");
            }
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
     
        /// <summary>
        /// Calls method to GetEmailTemplateByTypeAndUserPrivilege
        /// </summary>
        /// <param name="emailTemplateTypeCode">represent the id of email template type.</param> 
        /// <returns> returns list of transaction templates based on the emailTemplateTypeCode and the current user's privileges</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEmailTemplateByTypeAndUserPrivilege(int? emailTemplateTypeCode)
        {
            var emailTemplateLst = (await _apiService.GetEmailTemplateByTypeAndUserPrivilege(emailTemplateTypeCode, CurrentUser.UserCode)).Response;
            return Json(emailTemplateLst, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Calls method to GetAllTransactionTemplateByType
        /// </summary>
        /// <param name="emailTemplateTypeCode">represent the id of email template type.</param> 
        /// <returns> returns list of all transaction templates based on the emailTemplateTypeCode</returns>
        [OutputCache(Duration = 60)]
        public async Task<JsonResult> GetAllTransactionTemplateByType(int? emailTemplateTypeCode)
        {
            var emailTemplateLst = (await _apiService.GetAllTransactionTemplateByType(emailTemplateTypeCode)).Response;
            return Json(emailTemplateLst, JsonRequestBehavior.AllowGet);
        }

        #endregion
        #endregion
    }
}
