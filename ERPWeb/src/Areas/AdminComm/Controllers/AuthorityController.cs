/*
 * Serves the authority screens: an index page with a Kendo grid, a read action that feeds it, a
 * shared add and edit form, save, delete and small JSON lookups. Each action hands the data work
 * to the injected admin-comm API service and turns its WebApiResponse into a view, a Kendo
 * DataSourceResult, or a JSON object with success and message fields. When the API reports
 * failure, its message and status code are passed to ResponseFailedMessage. Exceptions in save and
 * delete are logged and answered with a general error message.
 */
namespace ERPWeb.Areas.AdminComm.Controllers
{
    using BLL.Base;
    using ERPWeb.Areas.AdminComm.IServices;
    using ERPWeb.Controllers;
    using Kendo.Mvc.UI;
    using Models.AdminComm;
    using Models.Base;
    using Models.Base.Resources;
    using System;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using System.Web.UI;
    using ERPWeb.Helper;

    public class AuthorityController : BaseController
    {
        #region Fields
        /// <summary>
        /// API client used by every action; it is set once in the constructor and never reassigned.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        #endregion

        #region Constructor
        public AuthorityController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        #endregion

        #region Actions Request
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.Authorities })]
        [Audit]
        public ActionResult Index()
        {
            // The authority kinds go into ViewBag so the index view can use them without a
            // separate request.
            ViewBag.AuthorityKinds = CommonHelper.GetAuthorityKinds();
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.Authorities })]
        public async Task<ActionResult> Authority_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Kendo's paging, sorting and filtering are converted into a paging request and sent
            // with the user's location. The API does the paging and returns one page plus the
            // total count that drives the grid pager.
            var result = (await _apiService.GetAuthoritiesSearch(CurrentUser.LocationCode, ConvertDataSourceRequestToPagingRequest(request))).Response;
            return Json(new DataSourceResult { Data = result.Items, Total = result.Count }, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.AuthorityDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // An API success gives success true, and an API failure returns its own message
                // and status. An exception is logged and falls through to the general error reply
                // below.
                var apiResult = await _apiService.DeleteAuthority(id);
                if (apiResult.IsSucceded)
                    return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
                return ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Authority  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// One GET action serves both add and edit, so either privilege opens it. With an id it
        /// loads the record and returns the API failure if loading fails; without an id it starts a
        /// blank model.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.AuthorityAdd, (int)AdminCommPrivileges.AuthorityEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            AuthorityModel model;
            if (id != null)
            {
                var apiResult = await _apiService.GetAuthorityById(id.Value);
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                model = apiResult.Response;
            }
            else
            {
                model = new AuthorityModel();
                // A user without a location gets code 0 here, because GetValueOrDefault yields 0
                // for a null int.
                model.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
            }

            // Ajax callers get only the partial form; a normal request gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.AuthoritySave })]
        public async Task<ActionResult> Save(AuthorityModel model)
        {
            // Validation errors are returned as JSON before any API call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A null AuthorityCode means a new record; any value, including 0, is treated as
                // an edit of that code.
                if (model.AuthorityCode != null)
                {
                    var authorityCode = model.AuthorityCode!.Value;
                    var apiResult = await _apiService.EditAuthority(model, authorityCode);

                    return apiResult.IsSucceded
                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }

                // For an add, the key is sent as 0 rather than null.
                model.AuthorityCode = 0;
                var apiResultAdd = await _apiService.AddAuthority(model);

                return apiResultAdd.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage(apiResultAdd.Message, apiResultAdd.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Authority Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The response is cached for 60 seconds in the default cache locations, so changed kinds
        /// can take up to a minute to appear.
        /// </summary>
        [OutputCache(Duration = 60)]
        public JsonResult GetAuthorityKind()
        {
            var authorityKinds = CommonHelper.GetAuthorityKinds();

            return Json(authorityKinds, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This list takes no user input and is cached for 60 seconds, like the kinds.
        /// </summary>
        [OutputCache(Duration = 60)]
        public async Task<JsonResult> GetAllAuthorities()
        {
            var apiResult = await _apiService.GetAuthoritiesList();
            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The list depends on the current user's location, so caching is limited to the user's
        /// browser, for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAuthorities()
        {
            var apiResult = await _apiService.GetAuthoritiesByLocationOther(CurrentUser.LocationCode);
            var result = apiResult.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
