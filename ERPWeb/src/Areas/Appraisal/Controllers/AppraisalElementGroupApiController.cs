/*
 * Serves the appraisal element group screens with the same pattern as the element controller: a
 * privilege-checked list page, a paged grid search, a form loaded for add or edit, and post
 * actions that save or delete through the appraisal service. Save picks edit or add by whether the
 * group code is set, and exceptions are logged and answered with a general error. A further action
 * returns all groups as plain JSON.
 */
using ERPWeb.Areas.Appraisal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Models.Base.Resources;
using System.Collections.Generic;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AppraisalElementGroupApiController : BaseController
    {
        private readonly IApiAppraisalService _apiAppraisalService;

        public AppraisalElementGroupApiController(IApiAppraisalService apiAppraisalService)
        {
            _apiAppraisalService = apiAppraisalService;
        }
        [Audit]
        public ActionResult Index()
        {
            if (CheckAuthorization((int)AppraisalPrivileges.ViewGroupList))
                return View();
            else
                return View(UnAuthorized);
        }

        public async Task<ActionResult> AppraisalElementGroup_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            // Only paging is set here; unlike the element search, the search is not tied to the
            // current user.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiAppraisalService.GetAppraisalElementGroupsSearch(search);
            return this.GetJsonResultFromResponsePagingResult(result);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // Edit privilege when an id is given, Add privilege when not.
            var privilege = id.HasValue ? AppraisalPrivileges.EditGroup : AppraisalPrivileges.AddGroup;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            var model = new AppraisalElementGroupModel();
            if (id.HasValue)
            {
                var result = await _apiAppraisalService.GetAppraisalElementGroup(id.GetValueOrDefault());
                // A failed load falls back to an empty group model.
                model = result.IsSucceded ? result.Response : new AppraisalElementGroupModel();
            }
            // Ajax requests get the partial view; others get the full page.
            return Request.IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }

        [HttpPost]
        public async Task<ActionResult> Save(AppraisalElementGroupModel model)
        {
            // Saving checks SaveGroup, separately from the Add/Edit privilege checked when the
            // form was opened.
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveGroup))
                return View(UnAuthorized);
            if (!ModelState.IsValid)
                return Json(new { success = false, responseText = GetModelError() });
            try
            {
                // A set group code updates that group; otherwise a new group is added.
                if (model.AppraisalElementGroupCode.HasValue)
                {
                    var result = await _apiAppraisalService.EditAppraisalElementGroup(model, model.AppraisalElementGroupCode);
                    return this.GetJsonResultFromResponse(result);
                }
                else
                {
                    var result = await _apiAppraisalService.AddAppraisalElementGroup(model);
                    return this.GetJsonResultFromResponse(result);
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.System, "Save Appraisal Element Group Error");
            }
            // Reached only when an exception was caught and logged above.
            return Json(new { success = false, responseText = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            // Deletion needs the DeleteGroup privilege.
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteGroup))
                return View(UnAuthorized);
            try
            {
                var result = await _apiAppraisalService.RemoveAppraisalElementGroup(id);
                return this.GetJsonResultFromResponse(result, true);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.System, "Delete Appraisal Category Error");
            }
            // Sent after a logged exception.
            return Json(new { success = false, responseText = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        public async Task<JsonResult> GetAppraisalElementGroup()
        {
            var result = await _apiAppraisalService.GetAllAppraisalElementGroup();
            // When the service call fails, null is passed to Json in place of a list.
            var lstModel = result.IsSucceded ? result.Response : null;
            // AllowGet lets this list be requested with GET.
            return Json(lstModel, JsonRequestBehavior.AllowGet);
        }
    }
}
