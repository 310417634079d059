/*
 * Handles the member category screens of the Meeting area. Every read and change is forwarded to
 * the injected meeting API service, and each reply becomes a view or JSON; a reply carries a
 * success flag, a message and a payload. Index renders the page, MemberCategory_Read feeds its
 * paged grid, the GET Save builds the form that the POST Save submits, Delete removes a record,
 * and GetMemberCategory returns the full list. Service failures come back as the service message,
 * while exceptions in the changing actions are logged and answered with a general error.
 */
#region Using Derective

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
    public class MemberCategoryController : BaseController
    {
        #region Private Fields

        /// <summary>
        /// Set once in the constructor and used by every action that reaches the meeting API.
        /// </summary>
        private readonly IApiMeetingService _apiMeetingService;

        #endregion

        #region Constructors

        public MemberCategoryController(IApiMeetingService apiWorkFlowAcademicService)
        {
            this._apiMeetingService = apiWorkFlowAcademicService;
        }

        #endregion

        #region Index

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberCategory })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region Method

        public async Task<ActionResult> MemberCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo-bound grid request is written onto the search model, so one object carries
            // both search and paging data to the service. A successful page is converted to the
            // grid's result shape and sent with AllowGet because the grid reads by GET.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<MemberCategoryModel>> result = await this._apiMeetingService.MemberCategory_Read(search);
            return !result.IsSucceded
            ? this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode)
                : this.Json((this.ConvertPagingResultToDataSourceResult<MemberCategoryModel>(result.Response)),
                JsonRequestBehavior.AllowGet);
        }

        #endregion

        #endregion

        #region Save

        #region Action

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberCategoryView, DALTATOSecurityPrivileges.MeetingMemberCategoryEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            MemberCategoryModel model;

            // An id loads the existing category for editing; without one an empty model is shown
            // for a new entry.
            if (id.HasValue)
            {
                WebApiResponse<MemberCategoryModel> result = await this._apiMeetingService.GetMemberCategory(id);
                if (!result.IsSucceded)
                {
                    // JsonRequestBehavior.AllowGet is required because this is a GET action and
                    // MVC refuses JSON for GET without it. The caller then receives this JSON
                    // instead of a form.
                    return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);
                }
                model = result.Response;
            }
            else
            {
                model = new MemberCategoryModel();
            }
            // AJAX callers get only the partial view; other requests get the full view.
            return this.Request.IsAjaxRequest() ? this.PartialView(model) : this.View(model);
        }

        #endregion

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberCategorySave })]
        public async Task<ActionResult> Save(MemberCategoryModel model)
        {
            // Validation comes first, so an invalid model never reaches the API; the messages come
            // from the base-class GetModelError.
            if (!ModelState.IsValid)
            {
                return this.Json(new { Success = false, ErrorValidationMessage = GetModelError() });
            }

            try
            {
                // The code is the add/edit switch. A posted model with MemberCategoryCode 12 is
                // sent as an edit of record 12, while a null code sends it as a new category.
                if (model.MemberCategoryCode.HasValue)
                {
                    WebApiResponse<MemberCategoryModel> editResult = await this._apiMeetingService.EditMemberCategory(model, model.MemberCategoryCode);
                    return editResult.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.SaveSuccess })
                        : this.Json(new { Success = false, ErrorValidationMessage = editResult.Message });
                }
                else
                {
                    WebApiResponse<MemberCategoryModel> addResult = await this._apiMeetingService.AddMemberCategory(model);
                    return addResult.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.SaveSuccess })
                         : this.Json(new { Success = false, ErrorValidationMessage = addResult.Message });
                }
            }
            catch (System.Exception exp)
            {
                // The exception is only logged. Control then falls to the general error reply
                // below, so the client always gets JSON with Success false instead of an error
                // page.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save  Member Category Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }

        #endregion

        #endregion

        #region Delete

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingMemberCategoryDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> result = await this._apiMeetingService.RemoveMemberCategory(id);
                return result.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.DeleteSuccess })
                     : this.Json(new { Success = false, ErrorValidationMessage = result.Message });
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete  Member Category Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }

        #endregion

        #endregion

        #region Get

        /// <summary>
        /// The browser may reuse this reply for 60 seconds, so a category added or deleted in that
        /// time can be missing or still present in lists fed by this action. A failure reply is
        /// cached the same way.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMemberCategory()
        {
            WebApiResponse<System.Collections.Generic.IList<MemberCategoryModel>> result = await this._apiMeetingService.GetMemberCategory();
            if (!result.IsSucceded)
                return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);

            return this.Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
