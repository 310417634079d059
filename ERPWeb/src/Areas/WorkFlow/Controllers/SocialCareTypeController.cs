/*
 * Manages social care types through the workflow API with a paged grid read, a form for adding or
 * editing one type, save, delete and a cached list for other pages. A new type is pre-filled with
 * one detail row per level, named in the current language. Save chooses between add and edit by
 * whether the model carries a SocialCareTypeCode. Each write returns a success flag and a message
 * as JSON.
 */
using System;
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.WebModels;
using Models.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class SocialCareTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public SocialCareTypeController(IApiWorkFlowService apiWorkFlowAcademicService)
        {
            _apiWorkFlowService = apiWorkFlowAcademicService;
        }


        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15430 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> SocialCareType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid's request is converted to the paging form the service takes, and the paged
            // result is converted back for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWorkFlowService.GetSocialCareType_Read(searchModel);
            var data = response.Response;
            // A null result becomes an empty paging result, so the grid still gets a well-formed
            // response.
            if (data == null) data = new DALTATOArchitectureBase.Paging.PagingResult<SocialCareTypeModel>();
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15431, 15432 })]
        public async Task<ActionResult> Save(int? id)
        {
            SocialCareTypeModel model;

            // Levels are loaded on every call but used only to seed a new model; if this call
            // fails, a new model starts with no detail rows.
            var levelResponse = await _apiWorkFlowService.GetLeveles();

            var levelesModel = levelResponse.IsSucceded ? levelResponse.Response : new System.Collections.Generic.List<LevelModel>();

            if (id != null)
            {
                var response = await _apiWorkFlowService.GetSocialCareType(id);
                // An id that the service cannot load ends the action with the service's failure
                // message and status code.
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new SocialCareTypeModel();
                // Each level becomes one detail row, using the Arabic name when the current
                // language is Arabic and the other name otherwise; three levels give three rows.
                model.SocialCareTypeDetialsNavigation = levelesModel.Select(x => new SocialCareTypeDetialsModel()
                {
                    LevelCode = (int)x.LevelCode,
                    LevelName = CurrentLanguage == Languages.Arabic ? x.Arabic_Name : x.Name

                }).ToList();
            }

            // Ajax calls get the form as a partial view, and other calls get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15434 })]
        public async Task<ActionResult> Save(SocialCareTypeModel model)
        {
            // Invalid input is rejected with the collected model errors before any service call.
            if (!ModelState.IsValid) return Json(new Tuple<bool, string>(false, GetModelError()));
            try
            {
                // A null SocialCareTypeCode means a new record, so the model is added; otherwise
                // the record with that code is edited.
                if (model.SocialCareTypeCode != null)
                {
                    var response = await _apiWorkFlowService.EditSocialCareType(model, model.SocialCareTypeCode);
                    if (response.IsSucceded)
                    {
                        return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess));
                    }
                    return ResponseFailedMessage(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowService.AddSocialCareType(model);
                    if (response.IsSucceded)
                    {
                        return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess));
                    }
                    return ResponseFailedMessage(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // After an exception is logged, control falls through to the generic error result
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Social Care Type Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15433 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A service failure returns the service's message and status code; an exception is
                // logged and ends in the generic error.
                var response = await _apiWorkFlowService.RemoveSocialCareType(id);
                if (response.IsSucceded)
                {
                    return Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess));
                }
                return ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Social Care Type Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// The browser may cache this JSON list for 60 seconds, so changes made through Save or
        /// Delete can take up to that long to show in pages that use it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSocialCareType()
        {
            var response = await _apiWorkFlowService.GetSocialCareType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
