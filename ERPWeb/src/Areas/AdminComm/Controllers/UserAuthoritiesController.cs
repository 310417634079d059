/*
 * Handles links between security users and authorities: a search page, a server-paged grid, an add
 * or edit form with its post, delete, and JSON lookups of authorities and users by location. Index
 * can take an encrypted record code, decrypt it, and put that record's user, authority and
 * location codes into ViewBag for the view. The grid read turns the Kendo request into a paging
 * request, so the API pages the data and reports the total. GET Save builds the form model, either
 * loaded by id or filled with defaults from the current user. POST Save picks edit or add by
 * whether the record code is set. Lookups without a location fall back to the current user's
 * location.
 */
using BLL.Base;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Security;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Collections.Generic;


namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class UserAuthoritiesController : BaseController
    {
        private readonly IApiAdminCommService _apiService;

        public UserAuthoritiesController(IApiAdminCommService apiAdminComm)
        {
            _apiService = apiAdminComm;
        }

        // GET: AdminComm/UserAuthorities
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.UserAuthorityQuery })]
        [Audit]
        public async Task<ActionResult> Index(string SrchSecurityUserAuthorityCode)
        {
            // Empty strings ensure the view always finds these keys. LocationCode is set only when
            // a code is supplied.
            ViewBag.SecurityUserCode = string.Empty;
            ViewBag.AuthorityCode = string.Empty;
            if (!string.IsNullOrEmpty(SrchSecurityUserAuthorityCode))
            {
                // The decrypted text must be an integer. Convert.ToInt32 throws on non-numeric
                // text, and nothing here catches that.
                int? securityUserAuthorityCode = Convert.ToInt32(EncryptionManager.Decrypt(SrchSecurityUserAuthorityCode));

                var userAuthority = (await _apiService.GetUserAuthorityById(securityUserAuthorityCode.Value)).Response;
                ViewBag.SecurityUserCode = userAuthority.SecurityUserCode.ToString();
                ViewBag.AuthorityCode = userAuthority.AuthorityCode.ToString();
                ViewBag.LocationCode = userAuthority.LocationCode.ToString();
            }
            return View();
        }

        public async Task<ActionResult> UserAuthorities_Read([DataSourceRequest] DataSourceRequest request, UserAuthoritySearch search)
        {
            // The binder can pass null when no search fields are posted, so an empty search is
            // used instead.
            if (search == null)
            {
                search = new UserAuthoritySearch();
            }
            // An explicit location wins. For example, with SrcLocationCode null and a user
            // location of 3, the search runs on location 3.
            if (!search.SrcLocationCode.HasValue)
            {
                search.SrcLocationCode = CurrentUser.LocationCode;
            }
            // Paging is done by the API. Items holds one page, while Count is used as the grid's
            // total row count.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var authorities = (await _apiService.GetUserAuthoritiesSearch(search)).Response;
            var queryResult = new DataSourceResult
            {
                Data = authorities.Items,
                Total = authorities.Count
            };
            return Json(queryResult, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Either of the two listed privileges admits this action.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.AddUserAuthority, (int)SecurityPrivilegeEnum.EditUserAuthority })]
        public async Task<ActionResult> Save(int? id, int? authorityCode = default)
        {
            SecurityUserAuthorityModel model = new SecurityUserAuthorityModel();

            // With an id, the existing record is loaded. A failed lookup returns the API's failure
            // message instead of the form.
            if (id.HasValue)
            {
                var result = await _apiService.GetUserAuthorityById(id.Value);
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                // New records take their creation date from GetClientDateTime applied to the
                // current UTC time, and default to the current user and location.
                DateTime TodayDate = GetClientDateTime(DateTime.UtcNow);

                if (authorityCode.HasValue)
                {
                    model.AuthorityCode = authorityCode.GetValueOrDefault();
                }
                model.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
                model.SecurityUserCode = CurrentUser.UserCode;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = TodayDate;
            }

            // The flag is true only for a new record opened with an authority. For example, id
            // null with authorityCode 5 gives true, while id 7 with authorityCode 5 gives false.
            if (!id.HasValue && authorityCode.HasValue)
            {
                ViewBag.IsFromAuthority = true;
            }
            else
            {
                ViewBag.IsFromAuthority = false;
            }
            // Ajax calls get only the partial view. Normal requests get the full view with the
            // same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.SaveUserAuthority })]
        public async Task<ActionResult> Save(SecurityUserAuthorityModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }

            try
            {
                // A non-null record code means an existing record to edit. Otherwise the record is
                // added.
                if (model.SecurityUserAuthorityCode != null)
                {
                    var editResult = await _apiService.EditUserAuthority(model, model.SecurityUserAuthorityCode.Value);
                    return editResult.IsSucceded ? Json(new { success = true, Message = ValidationMessageRes.SaveSuccess })
                                                 : ResponseFailedMessage(editResult.Message, editResult.StatusCode);
                }

                // A null code is replaced with 0 before the add call.
                model.SecurityUserAuthorityCode = 0;
                var addResult = await _apiService.AddUserAuthority(model);

                return addResult.IsSucceded ? Json(new { success = true, Message = ValidationMessageRes.SaveSuccess })
                                            : ResponseFailedMessage(addResult.Message, addResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save user Authority Error", false);
            }
            // Reached only after a caught exception, since every path inside the try returns.
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeEnum.DeleteUserAuthority })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.DeleteUserAuthority(id);
                return result.IsSucceded ? Json(new { success = true, Message = ValidationMessageRes.DeleteSuccess })
                                          : ResponseFailedMessage(result.Message,result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete User  Authority  Error", false);
            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The result is cached on the client for 60 seconds per distinct URL, so each locationCode
        /// value is cached separately.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAuthorities(byte? locationCode)
        {
            if (!locationCode.HasValue)
            {
                locationCode = CurrentUser.LocationCode;
            }
            var authorities =
                    (await _apiService.GetAuthorityByLoactionCode(locationCode.Value)).Response;
            return Json(authorities, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 120, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAuthoritiesUserLocations()
        {
            var userLocationCodes = new List<int>();
            // Each of the user's location codes is cast to int, because the API takes a list of
            // int.
            userLocationCodes.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));

            var authorities = (await _apiService.GetAuthoritiesUserLocations(userLocationCodes)).Response;

            return Json(authorities, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the GET lookups, this takes its locations from the posted list and is not cached.
        /// </summary>
        [HttpPost]
        public async Task<JsonResult> GetAuthoritiesByLocations(List<int> srchLocations)
        {
            var authorities = (await _apiService.GetAuthoritiesUserLocations(srchLocations)).Response;

            return Json(authorities);
        }

        public async Task<JsonResult> GetSecurityUserByLocation()
        {
            var authorities = (await _apiService.GetSecurityUserByLocation(CurrentUser.LocationCode.GetValueOrDefault())).Response;
            return Json(authorities, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetSecurityUserByLocationByFilter(int? securityUserCode)
        {
            // The current user is used unless a positive code is given. For example, null or 0
            // gives the current user, while 12 gives user 12.
            int userCode = CurrentUser.UserCode;

            if (securityUserCode != null && securityUserCode > 0)
            {
                userCode = securityUserCode.GetValueOrDefault();
            }

            // do not replace with user locations as redirected only to selected user with its corelated authorities
            var authorities = (await _apiService.GetSecurityUserByLocationByFilter(CurrentUser.LocationCode.GetValueOrDefault(),userCode)).Response;
            // The location is always the current user's, whichever user code is used.
            return Json(authorities, JsonRequestBehavior.AllowGet);
        }

    }
}
