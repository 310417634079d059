/*
 * Lets an authorized user view and set, for each security user, the allowed periods before and
 * after today's date in which that user may modify attendance. The grid read first lists the
 * security users visible to the current user through a local repository. It then asks
 * IApiPersonalService for the stored settings of those users and merges the two by
 * SecurityUserCode. Save sends the edited list to the same service.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal.AttendanceApi;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class PrivilegeModifyAttendanceController : BaseController
    {
        #region Fields
        private readonly IApiPersonalService _apiPersonalService;
        #endregion

        #region Constructors
        public PrivilegeModifyAttendanceController(IApiPersonalService apiPersonalService)
        {
            _apiPersonalService = apiPersonalService;
        }
        #endregion


        #region Actions
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13075 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> PrivilegeModifyAttendance_Read([DataSourceRequest] DataSourceRequest request, SecurityUserSearch securityUserSearch)
        {
            SecurityUserRepository repo = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            // The search is narrowed to the current user's scope: the user code, sections and
            // employees come from CurrentUser, not from the client.
            securityUserSearch.SrchUserCode = CurrentUser.UserCode;
            securityUserSearch.SrchLocationCodeList = new List<byte>();
            // With no location chosen, every location assigned to the current user is searched;
            // with one chosen, only that location is searched.
            if (!securityUserSearch.SrchLocationCode.HasValue)
            {
                CurrentUser.UserLocations.ForEach(item => securityUserSearch.SrchLocationCodeList.Add(item.LocationCode));
            }
            else
            {
                securityUserSearch.SrchLocationCodeList.Add(securityUserSearch.SrchLocationCode.Value);
            }

            securityUserSearch.SrchUserSections = CurrentUser.UserSections;
            securityUserSearch.SrchUserEmployees = CurrentUser.UserEmployees.Cast<int?>().ToList();

            var securityUserList = repo.GetAllByLocationList(securityUserSearch);

            var securityUserCodes = securityUserList.Select(p => p.SecurityUserCode.Value).ToList();
            var response = await _apiPersonalService.GetUserModifyAttendance(securityUserCodes);

            // If the service call fails, the settings list is empty, so every user is shown with
            // zero periods and unselected instead of the read failing.
            List<UserModifyAttendanceModel> userModifyAttendanceList = response.IsSucceded ? response.Response : new List<UserModifyAttendanceModel>();
            // Users with a stored setting get its two periods and IsSelected set to true. For
            // example, a user with no matching entry shows 0 before, 0 after and is unchecked.
            // Each lookup takes the first matching entry.
            var modelList = securityUserList.Select(x => new UserModifyAttendanceModel
            {
                SecurityUserCode = x.SecurityUserCode.GetValueOrDefault(),
                PeriodAllowedModifiedBeforeTodayDate = userModifyAttendanceList.Any(p => p.SecurityUserCode == x.SecurityUserCode) ? (userModifyAttendanceList.FirstOrDefault(p => p.SecurityUserCode == x.SecurityUserCode).PeriodAllowedModifiedBeforeTodayDate): 0,
                PeriodAllowedModifiedAfterTodayDate = userModifyAttendanceList.Any(p => p.SecurityUserCode == x.SecurityUserCode) ? (userModifyAttendanceList.FirstOrDefault(p => p.SecurityUserCode == x.SecurityUserCode).PeriodAllowedModifiedAfterTodayDate): 0,
                IsSelected = userModifyAttendanceList.Any(p => p.SecurityUserCode == x.SecurityUserCode),
                UserName = x.UserName,
                Name = x.Name,
                SecurityGroupName = x.SecurityGroupName,
                EmployeeName = x.EmployeeName,
                EmployeeCode = x.EmployeeCode.GetValueOrDefault()
            }).ToList();
            // Kendo paging and sorting are applied in memory to the merged list.
            return Json(modelList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13076 })]
        public async Task<ActionResult> Save(List<UserModifyAttendanceModel> userModifyAttendanceList)
        {
            try
            {
                // The list is passed to the service as posted; the reply only decides between the
                // success and the failure message.
                var response = await _apiPersonalService.SaveUserModifyAttendance(userModifyAttendanceList);
                return Json(new Generic<bool, string>(response.IsSucceded, response.IsSucceded ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed));
            }
            catch (Exception ex)
            {
                // Unlike the other controllers in this document, an exception here returns the
                // save-failed message rather than the general error.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Save Close Attendance Error");
                return Json(new Generic<bool, string>(false, ValidationMessageRes.SaveFailed));
            }
        }
        #endregion
    }
}
