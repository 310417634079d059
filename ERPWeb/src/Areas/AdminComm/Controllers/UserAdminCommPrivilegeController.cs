/*
 * Serves the page and the three Kendo grid feeds that show a security group's level, transaction
 * type and export authority settings, optionally for one user, and saves all three lists in one
 * call. Index fills the group list straight from a repository. The read actions each fetch one
 * list from the injected API service and hand it back as a Kendo result. Save packs the group, the
 * user, the three posted lists and the current user's location into one model for the API. The
 * export authority read and the save both take the current user's location, using 0 when none is
 * set.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Common;
using Models.Security;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class UserAdminCommPrivilegeController : BaseController
    {
        /// <summary>
        /// API client given through the constructor, used by every action except Index.
        /// </summary>
        private readonly IApiAdminCommService _apiService;

        public UserAdminCommPrivilegeController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        // GET: AdminComm/UserAdminCommPrivilege
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.AdminCommPrivilege })]
        [Audit]
        public ActionResult Index()
        {
            // Index reads groups directly through a repository built from the controller's
            // connection string and current language, not through the API service.
            SecurityGroupRepository securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Groups = securityGroupRepository.GetAll();
            return View();
        }
        /// <summary>
        /// the ui to user Levels list
        /// </summary>
        public async Task<ActionResult> SecurityUserLevel_Read([DataSourceRequest] DataSourceRequest request, int groupId, int? userId)
        {
            // A null userId is forwarded as is. ToDataSourceResult then applies the grid request's
            // paging, sorting and filtering in memory to the whole list returned.
            var userLevels = (await _apiService.GetUserTypeLevel(groupId, userId)).Response;
           return Json(userLevels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// the ui to user TransType list
        /// </summary>
        public async Task<ActionResult> SecurityUserTransType_Read([DataSourceRequest] DataSourceRequest request, int groupId, int? userId)
        {
            var userTransTypes = (await _apiService.GetUserTransType(groupId, userId)).Response;
            return Json(userTransTypes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// the ui to user ExportAuthority List
        /// </summary>
        public async Task<ActionResult> SecurityUserExportAuthority_Read([DataSourceRequest] DataSourceRequest request, int groupId, int? userId)
        {
            // The user's location code narrows the export authorities, and becomes 0 when the
            // current user has no location.
            var userExportAuthority = (await _apiService.GetUserExportAuthority(groupId, userId, CurrentUser.LocationCode.GetValueOrDefault())).Response;
            return Json(userExportAuthority.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.SaveAdminCommPrivilege })]
        public async Task<ActionResult> SaveUserAdminCommPrivilege(int groupId, int? userId, List<SecurityUserLevelModel> userLevelList, List<SecurityUserTransTypeModel> userTransTypeLst, List<SecurityUserExportAuthorityModel> userExportAuthorityLst)
        {
            // API failures return the API's message and status code through ResponseFailedMessage.
            // Exceptions are only logged and fall through to the generic error below.
            try
            {
                UserAdminCommPrivilegeSearchModel model = new UserAdminCommPrivilegeSearchModel();
                model.GroupId = groupId;
                model.UserId = userId;
                model.UserExportAuthorityLst = userExportAuthorityLst;
                model.UserLevelLst = userLevelList;
                model.UserTransTypeLst = userTransTypeLst;
                // The location always comes from the current user, never from the posted data.
                model.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
                var result = await _apiService.SaveUserAdminCommPrivilege(model);
                return result.IsSucceded ? Json(new { success = true, Message = ValidationMessageRes.SaveSuccess })
                                         : ResponseFailedMessage(result.Message,result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  User Privilege Error", false);
            }
             // Reached only after a caught exception, since both outcomes inside the try return.
             return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
