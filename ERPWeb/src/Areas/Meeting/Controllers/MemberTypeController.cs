/*
 * Serves the member type pages of the Meeting area by passing each request to the injected meeting
 * API service. Each reply, which holds a success flag, a message and a payload, is shaped into a
 * view or JSON. The page from Index reads its grid through MemberType_Read, opens the form from
 * the GET Save and submits it to the POST Save; Delete removes an entry and GetMemberType lists
 * all types. A failed reply is reported with the service message, and an exception in Save or
 * Delete is logged and reported with a general error.
 */
#region Using Derictive

using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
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
    public class MemberTypeController : BaseController
    {
        #region Private Fields

        /// <summary>
        /// The only field; it is assigned in the constructor and shared by all actions.
        /// </summary>
        private readonly IApiMeetingService _apiMeetingService;

        #endregion

        #region Constructors

        public MemberTypeController(IApiMeetingService apiWorkFlowAcademicService)
        {
            this._apiMeetingService = apiWorkFlowAcademicService;
        }

        #endregion

        #region Index

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberType })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region Method

        public async Task<ActionResult> MemberType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // Paging, sorting and filtering from the grid are attached to the search model before
            // the call, so the service does the paging. A failure keeps the service status code
            // for the base-class error response.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<MemberTypeModel>> result = await this._apiMeetingService.MemberType_Read(search);
            return !result.IsSucceded
            ? this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode)
                : this.Json((this.ConvertPagingResultToDataSourceResult<MemberTypeModel>(result.Response)),
                JsonRequestBehavior.AllowGet);

        }

        #endregion

        #endregion

        #region Save

        #region Action

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberTypeView,DALTATOSecurityPrivileges.MeetingMemberTypeEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            MemberTypeModel model;

            // With an id the stored type is fetched for editing; with none a blank model starts a
            // new record.
            if (id.HasValue)
            {
                WebApiResponse<MemberTypeModel> result = await this._apiMeetingService.GetMemberType(id);
                if (!result.IsSucceded)
                {
                    // A failed fetch ends here with JSON rather than a view; AllowGet lets MVC
                    // return JSON to this GET request.
                    return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);
                }
                model = result.Response;
            }
            else
            {
                model = new MemberTypeModel();
            }
            // A partial view answers AJAX requests and a full view answers the rest.
            return this.Request.IsAjaxRequest() ? this.PartialView(model) : this.View(model);
        }

        #endregion

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberTypeSave })]
        public async Task<ActionResult> Save(MemberTypeModel model)
        {
            // The model state is checked before the try block, so an invalid post costs no service
            // call.
            if (!ModelState.IsValid)
            {
                return this.Json(new { Success = false, ErrorValidationMessage = this.GetModelError() });
            }

            try
            {
                // MemberTypeCode decides the call. A value such as 5 sends an edit of type 5
                // together with the model, and null sends an add.
                if (model.MemberTypeCode.HasValue)
                {
                    WebApiResponse<MemberTypeModel> editResult = await this._apiMeetingService.EditMemberType(model, model.MemberTypeCode);
                    return editResult.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.SaveSuccess })
                        : this.Json(new { Success = false, ErrorValidationMessage = editResult.Message });
                }
                else
                {
                    WebApiResponse<MemberTypeModel> addResult = await this._apiMeetingService.AddMemberType(model);
                    return addResult.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.SaveSuccess })
                         : this.Json(new { Success = false, ErrorValidationMessage = addResult.Message });
                }
            }
            catch (System.Exception exp)
            {
                // After logging, execution continues past the catch to the general error reply, so
                // the client sees Success false and not an exception.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save  Member Type Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }

        #endregion

        #endregion

        #region Delete

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only IsSucceded is checked; the boolean carried in the reply does not change the
                // message chosen.
                WebApiResponse<bool> result = await this._apiMeetingService.RemoveMemberType(id);
                return result.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.DeleteSuccess })
                     : this.Json(new { Success = false, ErrorValidationMessage = result.Message });
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete  Member Type Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }

        #endregion

        #endregion

        #region Get

        /// <summary>
        /// The client may cache this list for 60 seconds, so changes made through Save or Delete
        /// may not show in it until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMemberType()
        {
            WebApiResponse<System.Collections.Generic.IList<MemberTypeModel>> result = await this._apiMeetingService.GetMemberType();
            if (!result.IsSucceded)
                return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);

            return this.Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
