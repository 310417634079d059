/*
 * Serves the meeting type pages through the injected meeting API service. Index and Type_Read show
 * and fill the grid, the GET Save opens a form for a new or stored type, the POST Save adds or
 * edits depending on TypeCode, and Delete removes by id. Each service reply carries a success flag
 * and message, and failures are returned as JSON with that message. Three lookup actions feed
 * lists: GetType and GetTypeList both return the service type list, and GetRepetitionPeriod
 * returns what CommonHelper builds. The browser may cache all three for 60 seconds.
 */
#region Using Derective

using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Security;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Meeting;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

#endregion

namespace ERPWeb.Areas.Meeting.Controllers
{
    public class TypeController : BaseController
    {
        #region Private Fields

        /// <summary>
        /// Set by the constructor; every service-backed action reads it.
        /// </summary>
        private readonly IApiMeetingService _apiMeetingService;

        #endregion

        #region Constructors

        public TypeController(IApiMeetingService apiWorkFlowAcademicService)
        {
            this._apiMeetingService = apiWorkFlowAcademicService;
        }

        #endregion

        #region Index

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingType })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region Method

        public async Task<ActionResult> Type_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo grid request is copied to the search model as paging data; on success the
            // page is converted for the grid and returned with AllowGet.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<TypeModel>> result = await this._apiMeetingService.GetType_read(search);
            return !result.IsSucceded
            ? this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode)
                : this.Json((this.ConvertPagingResultToDataSourceResult<TypeModel>(result.Response)),
                JsonRequestBehavior.AllowGet);

        }

        #endregion

        #endregion

        #region Save

        #region Action

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingTypeView, DALTATOSecurityPrivileges.MeetingTypeEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            TypeModel model;

            // A given id fetches that type for editing; a missing id yields a blank TypeModel for
            // a new one.
            if (id.HasValue)
            {
                WebApiResponse<TypeModel> result = await this._apiMeetingService.GetType(id);
                if (!result.IsSucceded)
                {
                    // A failed fetch returns JSON, not a form; AllowGet is needed for JSON on a
                    // GET action.
                    return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);
                }
                model = result.Response;
            }
            else
            {
                model = new TypeModel();
            }
            // AJAX requests receive the partial view, others the full view.
            return this.Request.IsAjaxRequest() ? this.PartialView(model) : this.View(model);
        }

        #endregion

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingTypeSave })]
        public async Task<ActionResult> Save(TypeModel model)
        {
            // No service call is made for an invalid model; GetModelError gathers the validation
            // messages.
            if (!ModelState.IsValid)
            {
                return this.Json(new { Success = false, ErrorValidationMessage = GetModelError() });
            }

            try
            {
                // A TypeCode such as 3 turns the save into an edit of type 3; a null TypeCode
                // makes it an add.
                if (model.TypeCode.HasValue)
                {
                    WebApiResponse<TypeModel> editResult = await this._apiMeetingService.EditType(model, model.TypeCode);
                    return editResult.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.SaveSuccess })
                        : this.Json(new { Success = false, ErrorValidationMessage = editResult.Message });
                }
                else
                {
                    WebApiResponse<TypeModel> addResult = await this._apiMeetingService.AddType(model);
                    return addResult.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.SaveSuccess })
                         : this.Json(new { Success = false, ErrorValidationMessage = addResult.Message });
                }
            }
            catch (System.Exception exp)
            {
                // The error is logged and not rethrown; the general error reply after the catch is
                // what the client receives.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Meeting Type Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }

        #endregion

        #endregion

        #region Delete

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The reply's boolean value is not read; IsSucceded alone picks the message.
                WebApiResponse<bool> result = await this._apiMeetingService.RemoveType(id);
                return result.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.DeleteSuccess })
                     : this.Json(new { Success = false, ErrorValidationMessage = result.Message });
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete Meeting Type Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }

        #endregion

        #endregion

        #region Get
       
        /// <summary>
        /// Cached for 60 seconds. A failed service call returns the service message as JSON.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetType()
        {
            // Uses the same service call as GetTypeList, so both lookups return the same list
            // shape.
            WebApiResponse<System.Collections.Generic.IList<TypeModel>> result = await this._apiMeetingService.GetType();
            if (!result.IsSucceded)
                return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);

            return this.Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The list comes from CommonHelper without any service call, and the client may reuse it
        /// for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetRepetitionPeriod()
        {
            var result = CommonHelper.GetRepetitionPeriod();
            return this.Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetTypeList()
        {
          
            // Same service call and reply handling as GetType. A failed call's JSON is also held
            // in the client cache for 60 seconds.
            WebApiResponse<System.Collections.Generic.IList<TypeModel>> result = await this._apiMeetingService.GetType();
            if (!result.IsSucceded)
                return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);

            return this.Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
