/*
 * Serves the work site screen of the recruitment area: a paged grid read, an add/edit partial
 * form, delete, and a cached list. Each data action forwards to the injected recruitment API
 * service. Every reply's IsSucceded flag decides between a success payload and
 * ResponseFailedMessage with the common resource type. The edit form also needs city choices.
 * These come from a CityRepository built per request from the current connection string and
 * language, filtered by the model's country. Before any edit or add, Save stamps the signed-in
 * user's location onto the site.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Areas.Recruitment.IServices;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment.Resources;
using BLL.Base;
using BLL.Common;
using Models.Common;
using Models.Recruitment;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class WorkSiteController : BaseController
    {
        private readonly IApiRecruitmentService _recruitmentService;
        /// <summary>
        /// Not set by the constructor; the GET Save assigns it, so it stays null until that action
        /// runs.
        /// </summary>
        private CityRepository _cityRepository;
        public WorkSiteController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> WorkSite_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid request is converted by the base controller and carried inside the search
            // model to the API.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = await _recruitmentService.GetWorkSites_Read(search);
            var result = model.Response;
            // The empty fallback is applied before the failure check. A failed call still returns
            // its failure message, and a successful call with no data yields an empty page.
            result ??= new DALTATOArchitectureBase.Paging.PagingResult<WorkSiteModel>();
            if (!model.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(model.Message, model.StatusCode);
            }
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            WorkSiteModel model;
            if (id.HasValue)
            {
                // The nullable id is passed as is; HasValue was already checked, so it holds a
                // value here.
                var editModel = await _recruitmentService.GetWorkSites(id);
                if (!editModel.IsSucceded)
                {
                    return ResponseFailedMessage<CommonRes>(editModel.Message, editModel.StatusCode);
                }
                model = editModel.Response;
            }
            else
            {
                model = new WorkSiteModel();
            }
            // A new repository is built on each call with the request's connection string and
            // current language.
            _cityRepository = new CityRepository(ConnectionString, CurrentLanguage);
            // Cities are those of the model's CountryCode; for a new site that is the blank
            // model's default. A null list becomes an empty one, so ViewBag.Cities is never null.
            ViewBag.Cities = _cityRepository.GetCitiesByCountry(model.CountryCode) ?? new List<CityModel>();
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(WorkSiteModel model)
        {
            // Invalid input returns the model errors without calling the service.
            if (!ModelState.IsValid)
                return Json(new { success = false, description = GetModelError() });
            ActionResult activeResult;
            try
            {
                // The location is always taken from the signed-in user, overwriting any posted
                // value, on both the edit and add paths.
                model.LocationCode = CurrentUser.LocationCode;
                // A non-null WorkSiteCode means edit and returns directly; only the add path goes
                // through activeResult.
                if (model.WorkSiteCode is not null)
                {
                    var workSiteModel = await _recruitmentService.EditWorkSite(model, model.WorkSiteCode);
                    return workSiteModel.IsSucceded ? Json(new { success = true, description = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(workSiteModel.Message, workSiteModel.StatusCode);
                }
                var addWorkSiteModel = await _recruitmentService.AddWorkSite(model);
                activeResult = addWorkSiteModel.IsSucceded ? Json(new { success = true, description = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(addWorkSiteModel.Message, addWorkSiteModel.StatusCode);

            }
            catch (Exception ex)
            {
                // An exception from either service call is logged with its full text, and the
                // client gets the general error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Work Site Error");
                activeResult = Json(new { success = false, description = ValidationMessageRes.GeneralError });
                return activeResult;
            }
            return activeResult;
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            ActionResult activeResult;
            try
            {
                var model = await _recruitmentService.RemoveWorkSite(id);
                // Success returns the delete message; failure passes on the service's message and
                // status code.
                activeResult = model.IsSucceded ? Json(new { success = true, description = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<CommonRes>(model.Message, model.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Work Site Error");
                activeResult = Json(new { success = false, description = ValidationMessageRes.GeneralError });
                return activeResult;
            }
            return activeResult;
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so newly saved or deleted sites can
        /// take that long to appear in lists.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetWorkSites()
        {
            var model = await _recruitmentService.GetWorkSiteList();
            // A failed list call returns the failure message rather than data.
            if (!model.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(model.Message, model.StatusCode);
            }
            return Json(model.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
