/*
 * Exposes curve types through an MVC controller that forwards every operation to the appraisal API
 * service and turns its results into views or JSON. Service results carry IsSucceded and Response;
 * the lookup actions fall back to null or empty values when a call fails. The edit form loads the
 * curve levels into ViewBag and either an existing curve or a blank one. Its POST chooses between
 * edit and add by checking whether CurveCode is set. Exceptions from saving or deleting are logged
 * and reported as the general error.
 */
using System;
using System.Collections.Generic;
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
    public class CurveTypeApiController : BaseController
    {
        private readonly IApiAppraisalService _apiAppraisalService;
        public CurveTypeApiController(IApiAppraisalService apiAppraisalService)
        {
            _apiAppraisalService = apiAppraisalService;
        }

        #region Index
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ViewCurveType))
                return View(UnAuthorized);
            return View();
        }

        /// <summary>
        /// The Kendo paging, sorting and filtering are converted into the search model's
        /// PagingRequest, so paging happens in the API call rather than in memory.
        /// </summary>
        public async Task<ActionResult> CurveType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiAppraisalService.GetCurvesSearch(search);
            return GetJsonResultFromResponsePagingResult(result);
        }

        public async Task<JsonResult> GetAllCurve() 
        {
            var result = await _apiAppraisalService.GetAllCurve();
            // A failed service call returns JSON null instead of an error object, so callers must
            // handle a null list.
            return Json(result.IsSucceded? result.Response:null, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Curvedlevel_Read([DataSourceRequest] DataSourceRequest request, int? curveCode)
        {
          
            // A missing curveCode is sent to the service as 0.
            var result = await _apiAppraisalService.GetCurvedlevels(curveCode.GetValueOrDefault( ));
            return GetJsonResultFromResponseList(result);
        }
        #endregion Index

        #region Save
        /// <summary>
        /// Renders the curve form. A non-null id means editing and requires UpdateCurveType;
        /// otherwise the form is for creating and requires CreateCurveType.
        /// </summary>
        public async Task<ActionResult> Save(int? id)
        {
            var privilege = id != null ? AppraisalPrivileges.UpdateCurveType : AppraisalPrivileges.CreateCurveType;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);
            var curvLevels = await _apiAppraisalService.GetCurveLeveles();
            // The level list for the form becomes empty when the service call fails, so the view
            // can always enumerate it.
            ViewBag.Appraisallevels = curvLevels.IsSucceded? curvLevels.Response:new List<AppraisallevelModel>( );

            CurveModel item;
            if (id != null)
            {
                var itemRes = await _apiAppraisalService.GetCurve(id.GetValueOrDefault());
                // If the curve for this id cannot be fetched, a blank model is shown instead, and
                // its CurveCode is never set from the id.
                item = itemRes.IsSucceded ? itemRes.Response : new CurveModel();
            }
            else
                item = new CurveModel();

            
            // Ajax callers receive only the partial view, for use in a popup or another embedded
            // form.
            if (Request.IsAjaxRequest())
                return PartialView(item);

            return View(item);
        }

        [HttpPost]
        public async Task<ActionResult> Save(CurveModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveCurveType))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { IsSuccess = false, ErrorMessage = GetModelError() });
            try
            {
                // A set CurveCode means an existing curve to edit; a null one creates a new curve.
                if (model.CurveCode != null)
                {
                    var editRes = await _apiAppraisalService.EditCurve(model, model.CurveCode);
                    return GetJsonResultFromResponse(editRes);
                }
                var addRes = await _apiAppraisalService.AddCurve(model);
                    return GetJsonResultFromResponse(addRes);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Curve Type Error", false);
            }
            // Reached only after an exception has been logged, because both service paths return
            // above.
            return Json(new { IsSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion Save

        #region delete
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteCurveType))
                return View(UnAuthorized);
            try
            {
                // The service result, including any failure it reports, is turned into JSON by the
                // shared base helper.
                var res = await _apiAppraisalService.RemoveCurve(id);
                return GetJsonResultFromResponse(res, true);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Curve Type Error", false);
            }
            return Json(new { IsSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion delete
    }
}
