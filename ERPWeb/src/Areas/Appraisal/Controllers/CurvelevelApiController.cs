/*
 * Exposes curve levels (AppraisallevelModel) through an MVC controller that forwards to the
 * appraisal API service. The grid read sends Kendo paging into a search request. The form GET
 * loads an existing level by id, or shows a blank one, and always marks it as updatable. The form
 * POST edits when AppraisallevelCode is set and adds otherwise. Delete removes a level by id, and
 * failures that throw are logged and returned as the general error.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using ERPWeb.Controllers;
using ERPWeb.Areas.Appraisal.IServices;
using BLL.Appraisal;
using Models.Appraisal;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class CurvelevelApiController : BaseController
    {
        private readonly IApiAppraisalService _apiAppraisalService;
        public CurvelevelApiController(IApiAppraisalService apiAppraisalService)
        {
            _apiAppraisalService = apiAppraisalService;
        }

        #region Index
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ViewCurveLevel))
                return View(UnAuthorized);
            return View();
        }

        /// <summary>
        /// Paging is converted into the search model and applied in the API call, and the paged
        /// result is serialized by the base helper.
        /// </summary>
        public async Task<ActionResult> Curvelevel_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiAppraisalService.GetCurveLevelesSearch(search);
            return GetJsonResultFromResponsePagingResult(result);
        }
        #endregion Index

        #region Save
        /// <summary>
        /// A non-null id requires the update privilege, and a null id requires the create
        /// privilege. A level that cannot be fetched falls back to a blank model.
        /// </summary>
        public async Task<ActionResult> Save(int? id)
        {
            var privilege = id != null ? AppraisalPrivileges.UpdateCurveLevel : AppraisalPrivileges.CreateCurveLevel;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            AppraisallevelModel item;
            if (id != null)
            {
                var itemRes = await _apiAppraisalService.GetCurveLevel(id.GetValueOrDefault());
                item = itemRes.IsSucceded ? itemRes.Response : new AppraisallevelModel();
            }
            else
                item = new AppraisallevelModel();

            // CanUpdate is set to true on every model shown, whether fetched or new, before it
            // reaches the view.
            item.CanUpdate = true;

            if (Request.IsAjaxRequest())
                return PartialView(item);

            return View(item);
        }

        [HttpPost]
        public async Task<ActionResult> Save(AppraisallevelModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveCurveLevel))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { IsSuccess = false, ErrorMessage = GetModelError() });
            try
            {
                // A non-null AppraisallevelCode routes to edit with that code; otherwise a new
                // level is added.
                if (model.AppraisallevelCode != null)
                {
                    var editRes = await _apiAppraisalService.EditCurveLevel(model, model.AppraisallevelCode);
                    return GetJsonResultFromResponse(editRes);
                }

                var addRes = await _apiAppraisalService.AddCurveLevel(model);
                return GetJsonResultFromResponse(addRes);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Curve level Error", false);
            }
            // Reached only when an exception was caught and logged, because both save paths return
            // directly.
            return Json(new { IsSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion Save

        #region delete
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteCurveLevel))
                return View(UnAuthorized);
            try
            {
                // The delete outcome reported by the service is converted to JSON by the base
                // helper.
                var res = await _apiAppraisalService.RemoveCurveLevel(id);
                return GetJsonResultFromResponse(res, true);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Curve level Error", false);
            }
            return Json(new { IsSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion delete

    }
}
