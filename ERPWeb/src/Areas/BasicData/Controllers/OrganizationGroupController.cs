/*
 * Runs the organization group screen: a permission-gated Index page, a Kendo grid read, GET and
 * POST Save actions for the create and edit form, Delete, and a cached list of groups. The grid
 * read turns the grid request into a paging request for the API search. Each write action checks
 * its own permission, calls the basic-data API service and replies with JSON holding success and a
 * resource message. Service failures go through ResponseFailedMessage with the service's message
 * and status code. The constructor stores the organization menu code in the session whenever the
 * controller is built.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.BasicData.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class OrganizationGroupController : BaseController
    {
        private readonly IApiBasicDataService _apiBasicDataService;

        public OrganizationGroupController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            // This is written during construction, before any action or permission check runs.
            System.Web.HttpContext.Current.Session[SessionKeyConst.CurrentMenuCode] = MenuCodeConst.Organization.ToString();
        }

        [Audit()]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization(MenuCodeConst.OrganizationGroup))
            {
                return View(CommonConstant.UnAuthorized);
            }

            return View();
        }

        #region Organization

        /// <summary>
        /// Paging, sorting and filtering from the Kendo grid are copied into the search model
        /// before the search. The paged result is then converted back into a DataSourceResult for
        /// the grid.
        /// </summary>
        public async Task<ActionResult> OrganizationGroup_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiBasicDataService.SearchOrganizationGroup(search);

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // The permission checked depends on the mode: an id means editing an existing group,
            // and no id means creating one.
            if (!CommonHelper.CheckAuthorization(id.HasValue ? MenuCodeConst.EditOrganizationGroup : MenuCodeConst.CreateOrganizationGroup))
            {
                return View(CommonConstant.UnAuthorized);
            }

            if (!id.HasValue)
            {
                // Creating a group needs no service call, so the form opens on an empty model.
                return PartialView(new OrganizationGroupModel());
            }

            var response = await _apiBasicDataService.GetOrganizationGroup(id);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<OrganizationGroupRes>(response.Message, response.StatusCode);
            }

            return PartialView(response.Response);
        }

        [HttpPost]
        public async Task<ActionResult> Save(OrganizationGroupModel model)
        {
            // The POST checks a save permission that is separate from the create and edit
            // permissions checked by the GET.
            if (!CommonHelper.CheckAuthorization(MenuCodeConst.SaveOrganizationGroup))
            {
                return View(CommonConstant.UnAuthorized);
            }

            try
            {
                if (!ModelState.IsValid)
                {
                    // Validation errors come back as JSON with success false, so the form can show
                    // them without a page reload.
                    return Json(new { success = false, Message = GetModelError() });
                }

                // One client-local time stamps both the Gregorian and the Hijri audit values, so
                // they describe the same moment.
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<OrganizationGroupModel> response;
                // A group code marks an existing group. It selects the edit audit options and is
                // passed as the key to EditOrganizationGroup; without it the group is added with
                // insert options.
                if (model.OrganizationGroupCode.HasValue)
                {
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, clientDateTime.ConvertDateToHijri(), CurrentUser.UserCode, CreateModifyModel.FillOptions.EditOptions);
                    response = await _apiBasicDataService.EditOrganizationGroup(model, model.OrganizationGroupCode);
                }
                else
                {
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, clientDateTime.ConvertDateToHijri(), CurrentUser.UserCode, CreateModifyModel.FillOptions.InsertOptions);
                    response = await _apiBasicDataService.AddOrganizationGroup(model);
                }

                if (response.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.SaveSuccess });
                }

                return ResponseFailedMessage<OrganizationGroupRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so execution continues to the general
                // error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Save Organization Group Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization(MenuCodeConst.DeleteOrganizationGroup))
            {
                return View(CommonConstant.UnAuthorized);
            }

            try
            {
                // The id goes straight to the service, and success or failure is reported as JSON
                // in the same way as Save.
                var response = await _apiBasicDataService.RemoveOrganizationGroup(id);
                if (response.IsSucceded)
                {
                    return Json(new { success = true, Message = ValidationMessageRes.DeleteSuccess });
                }

                return ResponseFailedMessage<OrganizationGroupRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Delete Organization Group Error", false);
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Clients may reuse this list for up to 60 seconds, so new or deleted groups can take that
        /// long to show up.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetOrganizationGroups()
        {
            var response = await _apiBasicDataService.GetOrganizationGroup();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<OrganizationGroupRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
