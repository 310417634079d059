/*
 * Serves the authority delegation screens. Index fills ViewBag lists for the page,
 * AuthorityDelegation_Read feeds its Kendo grid, the GET Save builds a new or loaded delegation
 * for the form, and the POST Save and Delete send changes to the API. Every data call goes through
 * the injected _apiService, using the current user's location and authorities as inputs. The
 * DelegationOfAdministrativeCommunications config flag is read on each request. It switches Index,
 * Read and the GET Save between location-wide authorities and the user's own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using ERPWeb.Helper;
using ERPWeb.Controllers;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using DALTATO.Integration.Dto;
using Common.Logging;
using ERPWeb.Areas.AdminComm.IServices;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class AuthorityDelegationController : BaseController
    {        
        /// <summary>
        /// Set once by the constructor and used by every action for all API calls.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        public AuthorityDelegationController(IApiAdminCommService adminCommService) {
            _apiService = adminCommService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.ManageAuthorityDelegation })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // GetValueOrDefault turns a missing location code into 0 for this call, while
            // GetAuthoritiesByLocationOther below receives the nullable value as it is.
            WebApiResponse<List<AuthorityModel>> authResponse = await _apiService.GetAuthorityByLoactionCode(CurrentUser.LocationCode.GetValueOrDefault());
            ViewBag.UserAuthorities = authResponse.Response;
            WebApiResponse<List<AuthorityModel>> bothAuthResponse = await _apiService.GetAuthoritiesByLocationOther(CurrentUser.LocationCode);
            ViewBag.Authorities = bothAuthResponse.Response;
            // Only the authority codes are kept, and the Select is deferred, so the sequence is
            // enumerated when the view reads it.
            ViewBag.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode); ;

            // The config value is parsed with Convert.ToBoolean on every request. When it is true,
            // the flag is set if any of the user's authorities has a kind other than 2; otherwise,
            // if any has a kind other than 3. An empty authority list gives false in both cases.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("DelegationOfAdministrativeCommunications").ConfigValue))
                ViewBag.IsCeoOrAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind != 2);
            else 
                ViewBag.IsCeoOrAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind != 3);
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.ManageAuthorityDelegation })]
        public async Task<ActionResult> AuthorityDelegation_Read([DataSourceRequest] DataSourceRequest request, int? SrcAuthority,int? SrcDelegatorAuthority, DateTime? SrcFromDate, DateTime? SrcToDate)
        {
            // When the flag is true, the search receives a null list instead of the user's
            // authority codes. When it is false, the list holds each code from
            // CurrentUser.UserAuthorities.
            bool delegationOfAdministrativeCommunications = Convert.ToBoolean(CommonHelper.GetConfigParameter("DelegationOfAdministrativeCommunications").ConfigValue);
            List<int> AuthoritiesIdzList=new List<int>();
            if (delegationOfAdministrativeCommunications)
            {
                    AuthoritiesIdzList = null;
            }
            else
                AuthoritiesIdzList = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();

            // The Kendo grid request is converted into the API's paging request and sent together
            // with the optional search filters.
            AuthorityDelegationSearchModel authorityDelegationSearchModel = new AuthorityDelegationSearchModel
            {
                SrcAuthority = SrcAuthority,
                SrcDelegatorAuthority = SrcDelegatorAuthority,
                SrcFromDate = SrcFromDate,
                SrcToDate = SrcToDate,
                AuthoritiesIdzList = AuthoritiesIdzList,
                PagingRequest = ConvertDataSourceRequestToPagingRequest(request)
            };

            var response = (await _apiService.GetAuthorityDelegationSearch(authorityDelegationSearchModel)).Response;

            // A null response becomes an empty paging result, so the grid receives an empty set
            // rather than null.
            if (response == null)
                response = new DALTATOArchitectureBase.Paging.PagingResult<AuthorityDelegationModel>();

            return Json(this.ConvertPagingResultToDataSourceResult<AuthorityDelegationModel>(response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Serves both add and edit. A null id means a new delegation and checks the add privilege;
        /// any id means edit and checks the edit privilege.
        /// </summary>
        public async Task<ActionResult> Save(int? id)
        {
            var permission = id == null ? AdminCommPrivileges.ManageAuthorityDelegationAdd : AdminCommPrivileges.ManageAuthorityDelegationEdit;
            if (!CheckAuthorization((int)permission))
                return View(UnAuthorized);

            // Users with no authority list get a message view instead of the form, because the
            // default AuthorityCode below reads that list.
            if (CurrentUser.UserAuthorities == null)
                 return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });
                        
            // Client-local time drives the audit stamps, the default dates and the edit check
            // below, so all three use the same moment.
            DateTime ClientDateTime = GetClientDateTime(DateTime.UtcNow);

            global::Models.AdminComm.AuthorityDelegationModel model;
            if (id != null)
            {
                model = (await _apiService.GetAuthorityDelegationById((int)id)).Response;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = ClientDateTime;
                // The Hijri modification date is stamped from the same client time as
                // ModificationDate.
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(ClientDateTime , 0);
            }
            else
            {
                model =new global::Models.AdminComm.AuthorityDelegationModel();
                // A new delegation defaults to the user's first authority, or 0 if the list is
                // empty. Both dates default to the start of the next client day: for a client time
                // of 23:30 on day D, FromDate and ToDate are both midnight of D+1.
                model.AuthorityCode = CurrentUser.UserAuthorities.Count > 0 ? CurrentUser.UserAuthorities.First().AuthorityCode : 0; 
                model.FromDate = ClientDateTime.AddDays(1).Date; 
                model.ToDate = ClientDateTime.AddDays(1).Date; 
                model.RowStatusCode = 1;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = ClientDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(ClientDateTime, 0);
            }

            // With the flag on, the authority list comes from every authority at the user's
            // location. With it off, only GetUserAuthorities for this user and location is used.
            var delegationOfAdministrativeCommunications = CommonHelper.GetConfigParameter("DelegationOfAdministrativeCommunications").ConfigValue;
            if (Convert.ToBoolean(delegationOfAdministrativeCommunications))
            {
                WebApiResponse<List<AuthorityModel>> authResponse = await _apiService.GetAuthorityByLoactionCode(CurrentUser.LocationCode.GetValueOrDefault());
                ViewBag.UserAuthorities = authResponse.Response;
            }
            else
            {
                WebApiResponse<List<AuthorityModel>> authResponse = await _apiService.GetUserAuthorities(CurrentUser.UserCode, CurrentUser.LocationCode.GetValueOrDefault());
                ViewBag.UserAuthorities = authResponse.Response;
            }
            
            // The location code is passed here as a nullable value, unlike the calls above.
            WebApiResponse<List<AuthorityModel>> bothAuthResponse = await _apiService.GetAuthoritiesByLocationOther(CurrentUser.LocationCode);
            ViewBag.Authorities = bothAuthResponse.Response;

            // Editing is allowed only while the start date is after today's client date. A new
            // delegation always qualifies because its FromDate is tomorrow; one starting today or
            // earlier does not.
            ViewBag.CanEditDelegation = model.FromDate.Date > ClientDateTime.Date;

            // Ajax requests get the partial view and other requests get the full page, both with
            // the same model.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 2120 })]
        public async Task<ActionResult> Save(global::Models.AdminComm.AuthorityDelegationModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { result = false,  message = GetModelError() });

            try
            {
                // A null DelegationCode means a new record. Any value, including 0, goes to
                // EditAuthorityDelegation with that code.
                if (model.DelegationCode != null)
                {
                    var response = await _apiService.EditAuthorityDelegation(model, (int)model.DelegationCode);
                    if (response.IsSucceded)
                        return Json(new { result = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                    else
                        return ResponseFailedMessage(response.Message, response.StatusCode);
                }
                else
                {
                    // The code is set to 0 before adding, so the add call never receives a null
                    // DelegationCode.
                    model.DelegationCode = 0;
                    var response = await _apiService.AddAuthorityDelegation(model);
                    if (response.IsSucceded)
                        return Json(new { result = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                    else
                        return ResponseFailedMessage(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and then fall through to the generic error JSON below, so
                // the client still gets a result and message object.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, $"Save  Authority Delegation Error");
            }
            // Reached only after a caught exception, because every branch of the try returns.
            return Json(new { result = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.ManageAuthorityDelegationDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            var ClientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                // A successful delete returns the delete message. An unsuccessful API response is
                // passed to ResponseFailedMessage with its message and status code.
                var response = await _apiService.DeleteAuthorityDelegation(id);
                if (response.IsSucceded)
                    return Json(new { result = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
                else
                    return ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // As in Save, the exception is only logged, and the generic error JSON below is
                // returned.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, $"Delete  Authority Delegation  Error");
            }
            return Json(new { result = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
